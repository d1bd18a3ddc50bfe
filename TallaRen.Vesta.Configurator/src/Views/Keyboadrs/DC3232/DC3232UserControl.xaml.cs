/*
 * Code-behind of an internal, sealed view whose constructor only loads its XAML-defined content
 * via InitializeComponent.
 */
using System.Windows.Controls;

namespace TallaRen.Vesta.Configurator.Views.Keyboadrs.DC3232
{
    /// <summary>
    /// Interaction logic for DC3232UserControl.xaml
    /// </summary>
    internal sealed partial class DC3232UserControl : UserControl
    {
        public DC3232UserControl()
        {
            InitializeComponent();
        }
    }
}
