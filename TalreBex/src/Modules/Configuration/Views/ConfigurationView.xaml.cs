/*
 * Code-behind for a WPF user control; its constructor only loads the XAML-defined content and adds
 * no logic of its own.
 */
using System.Windows.Controls;

namespace TalreBex.Modules.Configuration.Views
{
    /// <summary>
    /// Interaction logic for ConfigurationView.xaml
    /// </summary>
    public partial class ConfigurationView : UserControl
    {
        #region Constructor
        
        public ConfigurationView()
        {
            InitializeComponent();
        }

        #endregion
    }
}
