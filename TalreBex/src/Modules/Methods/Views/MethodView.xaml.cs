/*
 * Code-behind for the method view: its constructor only builds the control from its XAML markup
 * through InitializeComponent.
 */
using System.Windows.Controls;

namespace TalreBex.Modules.Methods.Views
{
    /// <summary>
    /// Interaction logic for MethodView.xaml
    /// </summary>
    public partial class MethodView : UserControl
    {
        #region Constructor

        public MethodView()
        {
            InitializeComponent();
        }

        #endregion
    }
}
