/*
 * Code-behind for a DevExpress themed report window; its constructor just loads the XAML-defined
 * content.
 */
using DevExpress.Xpf.Core;

namespace TallaRen.Vesta.Configurator.Views.Reports;

/// <summary>
/// FireZoneReports.xaml 的交互逻辑
/// </summary>
public partial class FireZoneReports : ThemedWindow
{
    public FireZoneReports()
    {
        InitializeComponent();
    }
}
