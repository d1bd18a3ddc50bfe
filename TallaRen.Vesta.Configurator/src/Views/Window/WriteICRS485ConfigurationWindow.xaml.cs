/*
 * Code-behind for a themed window that does nothing beyond loading the layout defined in its XAML.
 */
using System.Windows;
using DevExpress.Xpf.Core;

namespace TallaRen.Vesta.Configurator.Views.Window;

/// <summary>
/// Interaction logic for WriteICRS485ConfigurationWindow.xaml
/// </summary>
internal sealed partial class WriteICRS485ConfigurationWindow : ThemedWindow
{
    public WriteICRS485ConfigurationWindow()
    {
        InitializeComponent();
    }
}
