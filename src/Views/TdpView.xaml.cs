using System.Windows.Controls;

namespace CYTENIA.Advance.TDP.DT.Views
{
    /// <summary>
    /// Interaction logic for TdpView.xaml
    /// </summary>
    public partial class TdpView : UserControl
    {
        /// <summary>
        /// Creates the view from its XAML markup.
        /// </summary>
        public TdpView()
        {
            InitializeComponent();
        }
    }
}
