using DevExpress.Xpf.Core;

namespace TallaRen.Vesta.Configurator.Views.Window.FluentSplashScreen;

/// <summary>
/// Interaction logic for StartSplashScreen.xaml
/// </summary>
public sealed partial class StartSplashScreen : SplashScreenWindow
{
    /// <summary>
    /// Startup splash window; everything it shows is defined in its XAML.
    /// </summary>
    public StartSplashScreen()
    {
        InitializeComponent();
    }
}
