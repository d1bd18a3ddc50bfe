/*
 * Code-behind for a user control; it only loads its XAML markup.
 */
namespace TallaRen.Vesta.Monitoring.View
{
    using System.Windows.Controls;


    public partial class Counter : UserControl
    {
        public Counter()
        {
            this.InitializeComponent();
        }
    }
}
