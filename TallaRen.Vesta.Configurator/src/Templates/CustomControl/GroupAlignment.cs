/*
 * Two alignment choices, Left and Right, with values zero and one.
 */
using System.Windows;
using System.Windows.Controls;

namespace TallaRen.Vesta.Configurator.Templates.CustomControl
{
    public enum GroupAlignment
    {
        Left,
        Right
    }
}
