// Stand-in for DevExpress.Xpf.Core.DXSplashScreenService (DevExpress WPF, not served here): the wait
// indicator a view attaches in Interaction.Behaviors. No splash window is drawn; while it is shown the
// mouse cursor is the wait cursor.
using System.Windows.Input;
using DevExpress.Mvvm;
using DevExpress.Mvvm.UI;

namespace DevExpress.Xpf.Core
{
    public class DXSplashScreenService : ServiceBase, ISplashScreenService
    {
        public void ShowSplashScreen(string documentType = null) => Mouse.OverrideCursor = Cursors.Wait;

        public void HideSplashScreen() => Mouse.OverrideCursor = null;
    }
}
