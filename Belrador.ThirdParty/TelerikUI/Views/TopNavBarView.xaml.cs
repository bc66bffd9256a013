using System.Windows.Controls;

namespace Belrador.ThirdParty.TelerikUI.Views
{
    /// <summary>
    /// Interaction logic for TopNavBarView.xaml
    /// </summary>
    public partial class TopNavBarView : UserControl
    {
        public TopNavBarView()
        {
            InitializeComponent();
        }
    }
}
