/*
 * WPF user control code-behind that adds no logic; its whole layout is declared in XAML.
 */
using System.Windows.Controls;

namespace TalreBex.Modules.LeakCheck.Views
{
    /// <summary>
    /// Interaction logic for LeakCheckView.xaml
    /// </summary>
    public partial class LeakCheckView : UserControl
    {
        #region Constructor

        public LeakCheckView()
        {
            // Builds the elements declared in the XAML.
            InitializeComponent();
        }

        #endregion
    }
}
