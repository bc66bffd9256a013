/*
 * WPF user control for the valves panel, whose content and layout come wholly from its XAML
 * markup.
 */
using System.Windows.Controls;

namespace TalreBex.Modules.Diagnostics.Views
{
    /// <summary>
    /// Interaction logic for ValvesPanelView.xaml
    /// </summary>
    public partial class ValvesPanelView : UserControl
    {
        #region Constructor

        public ValvesPanelView()
        {
            // Builds the elements declared in that markup, so none exist before this call.
            InitializeComponent();
        }

        #endregion
    }
}
