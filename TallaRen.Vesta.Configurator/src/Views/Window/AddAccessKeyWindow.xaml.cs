using DevExpress.Xpf.Core;

namespace TallaRen.Vesta.Configurator.Views.Window;

/// <summary>
/// Логика взаимодействия для AddAccessKeyWindow.xaml
/// </summary>
public sealed partial class AddAccessKeyWindow : ThemedWindow
{
    /// <summary>
    /// Loads the XAML layout; this window adds no other logic.
    /// </summary>
    public AddAccessKeyWindow()
    {
        InitializeComponent();
    }
}
