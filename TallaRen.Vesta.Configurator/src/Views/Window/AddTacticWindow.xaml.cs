using DevExpress.Xpf.Core;

namespace TallaRen.Vesta.Configurator.Views.Window;

/// <summary>
/// Логика взаимодействия для AddTacticWindow.xaml
/// </summary>
public sealed partial class AddTacticWindow : ThemedWindow
{
    /// <summary>
    /// Loads the XAML layout; this window adds no other logic.
    /// </summary>
    public AddTacticWindow()
    {
        InitializeComponent();
    }
}
