/*
 * Main window code-behind: it reads the link timestamp from the assembly's PE header, passes it to
 * a new MainViewModel pushed onto the shared ApplicationViewModel, binds to that instance, and
 * opens clicked hyperlinks through the shell.
 */
using System;
using System.Windows;
using System.Windows.Navigation;
using CYTENIA.Advance.TDP.DT.Models.Shared;
using System.IO;
using System.Reflection;
using System.Diagnostics;

namespace CYTENIA.Advance.TDP.DT
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow: Window
    {
        public MainWindow()
        {
            InitializeComponent();
            ApplicationViewModel.Instance.PushViewModel(new MainViewModel(RetrieveLinkerTimestamp()));
            this.DataContext = ApplicationViewModel.Instance;
        }

        private void OnLinkClick(object sender, RequestNavigateEventArgs e)
        {
            Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri));
            e.Handled = true;
        }

        private DateTime RetrieveLinkerTimestamp()
        {
            string path = System.Reflection.Assembly.GetCallingAssembly().Location;
            // Only 2048 bytes are read, so the PE header must start within them for both offsets
            // below to land in the buffer.
            byte[] b = new byte[2048];
            System.IO.Stream s = null;

            try
            {
                s = new FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                s.Read(b, 0, 2048);
            }
            finally
            {
                if (s != null)
                {
                    s.Close();
                }
            }

            // Offset 60 holds the PE header's file offset; if it is 128, the timestamp comes from
            // bytes 136 to 139, after the signature, machine and section-count fields.
            int i = BitConverter.ToInt32(b, 60);
            int secondsSince1970 = BitConverter.ToInt32(b, i + 8);
            DateTime dt = new DateTime(1970, 1, 1, 0, 0, 0);
            dt = dt.AddSeconds(secondsSince1970);
            // The whole local UTC offset is added, minutes included.
            dt = dt.Add(TimeZone.CurrentTimeZone.GetUtcOffset(dt));
            return dt;
        }
    }
}
