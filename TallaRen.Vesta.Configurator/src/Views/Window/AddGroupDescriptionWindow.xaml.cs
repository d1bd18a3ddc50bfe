using DevExpress.Xpf.Core;

namespace TallaRen.Vesta.Configurator.Views.Window;

/// <summary>
/// Логика взаимодействия для AddGroupDescriptionWindow.xaml
/// </summary>
public sealed partial class AddGroupDescriptionWindow : ThemedWindow
{
    /// <summary>
    /// Loads the XAML layout; this window adds no other logic.
    /// </summary>
    public AddGroupDescriptionWindow()
    {
        InitializeComponent();
    }
}
