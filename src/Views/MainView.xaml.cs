using System.Windows.Controls;

namespace CYTENIA.Advance.TDP.DT.Views
{
    /// <summary>
    /// Interaction logic for MainView.xaml
    /// </summary>
    public partial class MainView : UserControl
    {
        /// <summary>
        /// Creates the view from its XAML markup.
        /// </summary>
        public MainView()
        {
            InitializeComponent();
        }
    }
}
