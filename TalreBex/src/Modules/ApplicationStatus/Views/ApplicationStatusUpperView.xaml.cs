/*
 * Code-behind for a WPF user control; the constructor only loads its XAML content.
 */
using System.Windows.Controls;

namespace TalreBex.Modules.ApplicationStatus.Views
{
    public partial class ApplicationStatusUpperView : UserControl
    {
        public ApplicationStatusUpperView()
        {
            this.InitializeComponent();
        }
    }
}
