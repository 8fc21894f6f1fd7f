/*
 * Code-behind for the status bar control; it only loads the layout defined in XAML.
 */
using System.Windows.Controls;

namespace CYTENIA.Advance.TDP.DT.StatusBar
{
	public partial class StatusBarView : UserControl
	{
		public StatusBarView()
		{
			InitializeComponent();
		}
	}
}
