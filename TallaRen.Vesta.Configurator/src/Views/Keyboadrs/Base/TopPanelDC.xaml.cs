namespace TallaRen.Vesta.Configurator.Views.Keyboadrs.Base;

/// <summary>
/// Interaction logic for TopPanelDC.xaml
/// </summary>
public partial class TopPanelDC
{
    /// <summary>
    /// Only loads its XAML layout; it has no properties or handlers of its own.
    /// </summary>
    public TopPanelDC()
    {
        InitializeComponent();
    }
}
