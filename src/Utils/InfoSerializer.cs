/*
 * Saves and loads a list of TestConnectivityViewModel results as XML, wrapped in WrapRoot so the
 * array sits under a single root element. Both directions resolve the file through EnsurePath, so
 * a save and a load with the same client type and a blank name use the same file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using CYTENIA.Advance.TDP.DT.Models.Shared;

namespace CYTENIA.Advance.TDP.DT.Utils
{
    public class InfoSerializer
    {
        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(WrapRoot));
        /// <summary>
        /// A null list throws; an empty list returns before the file is opened, so an earlier saved
        /// file is neither created nor truncated.
        /// </summary>
        public static void Serialize(IList<TestConnectivityViewModel> listResults, ClientType clientType,
            string fileName)
        {
            if (listResults == null)
            {
                throw new InvalidDataException("listResult");
            }
            if (listResults.Count == 0)
            {
                return;
            }
            using (var fstream = EnsurePath(clientType, fileName, FileMode.Create))
            {
                Serializer.Serialize(fstream, new WrapRoot() { Value = listResults.ToArray() });
            }
        }

        public static List<TestConnectivityViewModel> Deserialize(ClientType clientType, string fileName)
        {
            using (var fstream = EnsurePath(clientType, fileName, FileMode.Open))
            {
                var deserializer = new XmlSerializer(typeof(WrapRoot));
                var reader = new StreamReader(fstream);
                var data = ((WrapRoot)deserializer.Deserialize(reader)).Value;
                reader.Close();
                return data.ToList();
            }
        }
        private static FileStream EnsurePath(ClientType clientType, string fileName, FileMode fileMode)
        {
            // A blank name with a client type named X resolves to X.xml in the current directory.
            var fname = String.IsNullOrWhiteSpace(fileName) ? Path.Combine(Environment.CurrentDirectory, String.Concat(clientType, ".xml")) : fileName;
            return File.Open(fname, fileMode);
        }

        public class WrapRoot
        {
            public TestConnectivityViewModel[] Value { get; set; }
        }
    }
}
