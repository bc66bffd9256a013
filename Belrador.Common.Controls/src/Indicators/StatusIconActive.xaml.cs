/*
 * Code-behind that only loads this user control's content from its XAML.
 */
using System.Windows.Controls;

namespace Belrador.Common.Controls.Indicators
{
    public partial class StatusIconActive : UserControl
    {
        public StatusIconActive() => InitializeComponent();
    }
}
