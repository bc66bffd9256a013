using System.Windows.Controls;

namespace TalreBex.Modules.UnicardCalibration.Views;

/// <summary>
/// Interaction logic for UnicardCalibrationView.xaml
/// </summary>
public partial class UnicardCalibrationView
{
    /// <summary>
    /// This view only loads its XAML.
    /// </summary>
    public UnicardCalibrationView()
    {
        InitializeComponent();
    }
}
