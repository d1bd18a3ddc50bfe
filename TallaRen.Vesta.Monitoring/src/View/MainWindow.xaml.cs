/*
 * Main window code-behind that resolves its view model from the app's container and forwards
 * check-box changes to it.
 */
namespace TallaRen.Vesta.Monitoring.View;

using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using TallaRen.Vesta.Monitoring.Service;
using System.Windows;
using TallaRen.Vesta.Monitoring.ViewModel;
using TallaRen.Vesta.Monitoring.Model;
using Microsoft.Extensions.DependencyInjection;

public partial class MainWindow : ThemedWindow
{
    public MainWindow()
    {
        this.InitializeComponent();
        // GetRequiredService throws if MainWindowViewModel is not registered; because it is
        // transient, each window gets its own instance.
        this.DataContext = App.Services.GetRequiredService<MainWindowViewModel>();
    }
    private void CheckEdit_EditValueChanged(object sender, EditValueChangedEventArgs e)
    {
        var newValue = e.NewValue;
        // Any value that is not a bool, such as null, is ignored.
        if (newValue is bool)
        {
            switch ((bool)newValue)
            {
                case true:
                    (this.DataContext as MainWindowViewModel)?.UpdateHideParent();
                    break;
                case false:
                    (this.DataContext as MainWindowViewModel)?.CheckChildren();
                    break;
            }
        }
    }
}
