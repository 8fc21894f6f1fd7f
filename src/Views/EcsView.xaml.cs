using System.Windows.Controls;

namespace CYTENIA.Advance.TDP.DT.Views
{
    /// <summary>
    /// Interaction logic for EcsView.xaml
    /// </summary>
    public partial class EcsView : UserControl
    {
        /// <summary>
        /// Creates the view from its XAML markup.
        /// </summary>
        public EcsView()
        {
            InitializeComponent();
        }
    }
}
