/*
 * Code-behind for the splash window that App shows at startup; it only loads its XAML.
 */
namespace TallaRen.Vesta.Monitoring.Views.Window.FluentSplashScreen;

using DevExpress.Xpf.Core;

public sealed partial class StartSplashScreen : SplashScreenWindow
{
    public StartSplashScreen()
    {
        this.InitializeComponent();
    }
}
