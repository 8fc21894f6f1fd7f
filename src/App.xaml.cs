using System.Windows;

namespace CYTENIA.Advance.TDP.DT
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App 
    {
        /// <summary>
        /// Shared across the application; nothing here sets a default.
        /// </summary>
        public static string EcAddress { get; set; }

        /// <summary>
        /// Shared across the application; nothing here sets a default.
        /// </summary>
        public static string ProxyAddress { get; set; }
    }
}
