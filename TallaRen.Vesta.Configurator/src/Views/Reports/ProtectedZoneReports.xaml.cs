using DevExpress.Xpf.Core;

namespace TallaRen.Vesta.Configurator.Views.Reports;

/// <summary>
/// Interaction logic for ProtectedZoneReports.xaml
/// </summary>
public partial class ProtectedZoneReports : ThemedWindow
{
    /// <summary>
    /// Print preview window for protected-zone reports; its layout lives in XAML.
    /// </summary>
    public ProtectedZoneReports()
    {
        InitializeComponent();
    }
}
