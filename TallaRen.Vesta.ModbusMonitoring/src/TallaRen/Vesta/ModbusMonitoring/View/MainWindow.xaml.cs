using DevExpress.Xpf.Core;
using TallaRen.Vesta.ModbusMonitoring.ViewModel;

namespace TallaRen.Vesta.ModbusMonitoring.View
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : ThemedWindow
    {
        public MainWindow()
        {
            // Loads the XAML content; named elements are null until this runs.
            this.InitializeComponent();
        }

        // The window's events hand on to the view model's commands.
        private void Window_Initialized(object sender, EventArgs e) => MainViewModel.OnWindowInitializedCommand.Execute(null);

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e) => (DataContext as MainViewModel)?.OnWindowClosingCommand.Execute(null);

        private void ComPorts_DropDownOpened(object sender, EventArgs e) => (DataContext as MainViewModel)?.PopupOpeningCommand.Execute(null);
    }
}
