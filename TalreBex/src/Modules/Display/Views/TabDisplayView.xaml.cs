/*
 * WPF user control for the tab display, whose content and layout come wholly from its XAML markup.
 */
using System.Windows.Controls;

namespace TalreBex.Modules.Display.Views
{
    /// <summary>
    /// Interaction logic for TabDisplayView.xaml
    /// </summary>
    public partial class TabDisplayView : UserControl
    {
        #region Constructor

        public TabDisplayView()
        {
            // Builds the elements declared in that markup, so none exist before this call.
            InitializeComponent();
        }

        #endregion
    }
}
