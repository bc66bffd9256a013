using System.Windows.Controls;

namespace TalreBex.Modules.UnicardCalibration.Views;

/// <summary>
/// Interaction logic for TabUnicardCalibrationView.xaml
/// </summary>
public partial class TabUnicardCalibrationView
{
    /// <summary>
    /// This view only loads its XAML.
    /// </summary>
    public TabUnicardCalibrationView()
    {
        InitializeComponent();
    }
}
