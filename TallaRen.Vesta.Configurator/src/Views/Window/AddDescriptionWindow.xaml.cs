using DevExpress.Xpf.Core;

namespace TallaRen.Vesta.Configurator.Views.Window;

/// <summary>
/// Логика взаимодействия для AddDescriptionWindow.xaml
/// </summary>
internal sealed partial class AddDescriptionWindow : ThemedWindow
{
    /// <summary>
    /// Loads the XAML layout; this window adds no other logic.
    /// </summary>
    public AddDescriptionWindow()
    {
        InitializeComponent();
    }
}
