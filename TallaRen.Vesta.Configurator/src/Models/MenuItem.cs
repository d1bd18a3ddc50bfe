/*
 * Plain data for one menu entry: header text, visibility, glyph, the command to run and its key
 * gesture text.
 */
using System.Windows.Input;

namespace TallaRen.Vesta.Configurator.Models
{
    public sealed class MenuItem
    {
        public string HeaderName { get; set; }
        public bool Visible { get; set; }
        public string Glyph { get; set; }
        public ICommand Command { get; set; }
        public string KeyGesture { get; set; }
    }
}
