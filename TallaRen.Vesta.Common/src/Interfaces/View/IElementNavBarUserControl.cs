/*
 * Declares a view contract exposing an untyped EditControl object and a Refresh method.
 */
namespace TallaRen.Vesta.Common.Interfaces.View;

public interface IElementNavBarUserControl
{
    object EditControl { get; }

    void Refresh();
}
