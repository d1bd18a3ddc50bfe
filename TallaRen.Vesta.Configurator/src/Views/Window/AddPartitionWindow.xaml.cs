using DevExpress.Xpf.Core;

namespace TallaRen.Vesta.Configurator.Views.Window;

/// <summary>
/// Логика взаимодействия для AddPartitionWindow.xaml
/// </summary>
public sealed partial class AddPartitionWindow : ThemedWindow
{
    /// <summary>
    /// Loads the XAML layout; this window adds no other logic.
    /// </summary>
    public AddPartitionWindow()
    {
        InitializeComponent();
    }
}
