/*
 * Lets XAML take a localized string by key: the constructor stores the key, and ProvideValue looks
 * it up in Resource.ResourceManager through GetResourceByKey, which code can also call directly.
 */
using System;
using System.Windows.Markup;

namespace CYTENIA.Advance.TDP.DT.Utils
{
    public class LocExtension : MarkupExtension
    {
        private readonly string keyInternally = string.Empty;

        public LocExtension(object key)
        {
            keyInternally = (string)key;
        }

        /// <summary>
        /// Returns resource value
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return GetResourceByKey(keyInternally);
        }

        /// <summary>
        /// Return resource by key
        /// </summary>
        internal static string GetResourceByKey(string resourceKey)
        {
            var res = Resource.ResourceManager.GetString(resourceKey);
            // A missing or blank entry is only reported to diagnostics; the value is still
            // returned as is, which may be null.
            if (String.IsNullOrWhiteSpace(res))
            {
                Diagnostic.Write("localized value not found for key {0}", resourceKey);
            }
            return res;
        }
    }
}
