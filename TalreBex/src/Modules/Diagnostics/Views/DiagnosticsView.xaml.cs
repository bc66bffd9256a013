/*
 * WPF user control for the diagnostics view, whose content and layout come wholly from its XAML
 * markup.
 */
using System.Windows.Controls;

namespace TalreBex.Modules.Diagnostics.Views
{
    /// <summary>
    /// Interaction logic for DiagnosticsView.xaml
    /// </summary>
    public partial class DiagnosticsView : UserControl
    {
        #region Constructor

        public DiagnosticsView()
        {
            // Elements declared in that markup exist only after this call returns.
            InitializeComponent();
        }

        #endregion
    }
}
