using DevExpress.Xpf.Core;

namespace TallaRen.Vesta.Configurator.Views.Window;

/// <summary>
/// Логика взаимодействия для AddRayWindow.xaml
/// </summary>
public sealed partial class AddRayWindow : ThemedWindow
{
    /// <summary>
    /// Loads the XAML layout; this window adds no other logic.
    /// </summary>
    public AddRayWindow()
    {
        InitializeComponent();
    }
}
