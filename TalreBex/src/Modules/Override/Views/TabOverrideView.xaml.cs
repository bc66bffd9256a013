/*
 * Code-behind for the override tab view: its constructor only builds the control from its XAML
 * markup through InitializeComponent.
 */
using System.Windows.Controls;

namespace TalreBex.Modules.Override.Views
{
    /// <summary>
    /// Interaction logic for TabOverrideView.xaml
    /// </summary>
    public partial class TabOverrideView : UserControl
    {
        #region Constructor

        public TabOverrideView()
        {
            InitializeComponent();
        }

        #endregion
    }
}
