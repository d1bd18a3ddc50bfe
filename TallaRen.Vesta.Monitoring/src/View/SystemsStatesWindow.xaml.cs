namespace TallaRen.Vesta.Monitoring.View;

using DevExpress.Xpf.Core;

public partial class SystemsStatesWindow : ThemedWindow
{
    /// <summary>
    /// Markup holds only an empty grid; DataContext is not used.
    /// </summary>
    public SystemsStatesWindow()
    {
        this.InitializeComponent();
    }
}
