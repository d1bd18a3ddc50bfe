/*
 * Settable selection flag for an element.
 */
namespace TallaRen.Vesta.Common.Interfaces;

public interface ISelectedElement
{
    bool IsSelected { get; set; }
}
