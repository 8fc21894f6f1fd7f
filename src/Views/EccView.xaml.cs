using System.Windows.Controls;

namespace CYTENIA.Advance.TDP.DT.Views
{
    /// <summary>
    /// Interaction logic for EccView.xaml
    /// </summary>
    public partial class EccView : UserControl
    {
        /// <summary>
        /// Creates the view from its XAML markup.
        /// </summary>
        public EccView()
        {
            InitializeComponent();
        }
    }
}
