/*
 * WPF user control code-behind for the tab, with no logic; its content is declared in XAML.
 */
using System.Windows.Controls;

namespace TalreBex.Modules.LeakCheck.Views
{
    /// <summary>
    /// Interaction logic for TabLeakCheckView.xaml
    /// </summary>
    public partial class TabLeakCheckView : UserControl
    {
        #region Constructor

        public TabLeakCheckView()
        {
            // Builds the elements declared in the XAML.
            InitializeComponent();
        }

        #endregion
    }
}
