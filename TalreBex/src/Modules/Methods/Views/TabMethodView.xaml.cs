/*
 * Code-behind for the method tab view: its constructor only builds the control from its XAML
 * markup.
 */
using System.Windows.Controls;

namespace TalreBex.Modules.Methods.Views
{
    /// <summary>
    /// Interaction logic for TabMethodView.xaml
    /// </summary>
    public partial class TabMethodView : UserControl
    {
        #region Constructor

        public TabMethodView()
        {
            InitializeComponent();
        }

        #endregion
    }
}
