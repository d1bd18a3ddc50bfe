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

    /// <summary>
    /// OK closes the window with a positive result, so the opener starts collecting.
    /// </summary>
    private void Collect_Click(object sender, RoutedEventArgs e)
    {
        this.DialogResult = true;
    }
}
