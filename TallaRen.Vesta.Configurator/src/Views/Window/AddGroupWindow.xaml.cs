using DevExpress.Xpf.Core;

namespace TallaRen.Vesta.Configurator.Views.Window;

/// <summary>
/// Логика взаимодействия для AddGroupWindow.xaml
/// </summary>
public sealed partial class AddGroupWindow : ThemedWindow
{
    /// <summary>
    /// Loads the XAML layout; this window adds no other logic.
    /// </summary>
    public AddGroupWindow()
    {
        InitializeComponent();
    }
}
