/*
 * Code-behind that only loads the commands description window's XAML.
 */
namespace TallaRen.Vesta.Monitoring.View;

using DevExpress.Xpf.Core;

public partial class CommandsDescriptionWindow : ThemedWindow
{
    public CommandsDescriptionWindow()
    {
        this.InitializeComponent();
    }
}
