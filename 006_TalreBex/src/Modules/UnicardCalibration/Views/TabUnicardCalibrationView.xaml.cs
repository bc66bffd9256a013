using System.Windows.Controls;

namespace TalreBex.Modules.UnicardCalibration.Views;

/// <summary>
/// Interaction logic for TabUnicardCalibrationView.xaml
/// </summary>
public partial class TabUnicardCalibrationView
{
    /// <summary>
    /// This view only loads its XAML, which declares an empty grid.
    /// </summary>
    public TabUnicardCalibrationView()
    {
        InitializeComponent();
    }
}
