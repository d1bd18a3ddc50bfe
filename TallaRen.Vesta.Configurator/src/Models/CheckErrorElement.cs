using TallaRen.Vesta.Vesta.DB.Entities;
using TallaRen.Vesta.Vesta.DB.Entities.Base;

namespace TallaRen.Vesta.Configurator.Models;

/// <summary>
/// Error row of a root device (panel or keyboard) that can be ticked for writing.
/// </summary>
internal sealed class CheckErrorElement : ErrorElement
{
    public CheckErrorElement(LogicalElement element) : base(element)
    {
    }

    public CheckErrorElement(KeyboardElement element) : base(element)
    {
    }
}
