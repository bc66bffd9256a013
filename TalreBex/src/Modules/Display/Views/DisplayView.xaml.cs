/*
 * WPF user control for the display, whose content and layout come wholly from its XAML markup.
 */
using System.Windows.Controls;

namespace TalreBex.Modules.Display.Views
{
    /// <summary>
    /// Interaction logic for DisplayView.xaml
    /// </summary>
    public partial class DisplayView : UserControl
    {
        #region Constructor

        public DisplayView()
        {
            // Elements declared in that markup exist only after this call returns.
            InitializeComponent();
        }

        #endregion
    }
}
