/*
 * Code-behind for the about window; it only loads its XAML markup.
 */
namespace TallaRen.Vesta.Monitoring.Views.Window
{
    using DevExpress.Xpf.Core;

    public partial class AboutWindow : ThemedWindow
    {
        public AboutWindow()
        {
            this.InitializeComponent();
        }
    }
}
