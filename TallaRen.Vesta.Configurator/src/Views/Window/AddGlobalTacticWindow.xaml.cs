using DevExpress.Xpf.Core;

namespace TallaRen.Vesta.Configurator.Views.Window;

/// <summary>
/// Логика взаимодействия для AddGlobalTacticWindow.xaml
/// </summary>
public sealed partial class AddGlobalTacticWindow : ThemedWindow
{
    /// <summary>
    /// Loads the XAML layout; this window adds no other logic.
    /// </summary>
    public AddGlobalTacticWindow()
    {
        InitializeComponent();
    }
}
