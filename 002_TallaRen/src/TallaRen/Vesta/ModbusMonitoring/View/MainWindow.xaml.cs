using DevExpress.Xpf.Core;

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
    }
}
