using System.Windows.Controls;

namespace CYTENIA.Advance.TDP.DT.Views
{
    /// <summary>
    /// Interaction logic for DashboardView.xaml
    /// </summary>
    public partial class DashboardView : UserControl
    {
        /// <summary>
        /// Creates the view from its XAML markup.
        /// </summary>
        public DashboardView()
        {
            InitializeComponent();
        }
    }
}
