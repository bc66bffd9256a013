/*
 * Code-behind for another configuration user control whose constructor does nothing beyond loading
 * its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using TalreBex.Infrastructure.Constants;
using Paths = TalreBex.Infrastructure.Directories.Paths;

namespace TalreBex.Modules.Configuration.Views
{
    /// <summary>
    /// Interaction logic for TabConfigurationView.xaml
    /// </summary>
    public partial class TabConfigurationView : UserControl
    {
        #region Constructor
        
        public TabConfigurationView()
        {
            // Builds the control's content from the XAML markup.
            InitializeComponent();
        }

        #endregion
    }
}
