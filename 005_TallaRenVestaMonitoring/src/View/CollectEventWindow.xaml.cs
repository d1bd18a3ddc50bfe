namespace TallaRen.Vesta.Monitoring.View;

using DevExpress.Xpf.Core;
using System.Windows;

public partial class CollectEventWindow : ThemedWindow
{
    /// <summary>
    /// Bindings expect a CollectEventViewModel DataContext supplied by the opener.
    /// </summary>
    public CollectEventWindow()
    {
        this.InitializeComponent();
    }
}
