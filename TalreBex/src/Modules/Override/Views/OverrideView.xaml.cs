/*
 * Code-behind for the override view: its constructor only builds the control from its XAML markup
 * through InitializeComponent.
 */
using System.Windows.Controls;

namespace TalreBex.Modules.Override.Views
{
    /// <summary>
    /// Interaction logic for OverrideView.xaml
    /// </summary>
    public partial class OverrideView : UserControl
    {
        #region Constructor

        public OverrideView()
        {
            InitializeComponent();
        }

        #endregion
    }
}
