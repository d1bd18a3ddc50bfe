/*
 * Read-only string giving an SVG image source.
 */
namespace TallaRen.Vesta.Common.Interfaces;

public interface ISvgImageSourse
{
    string SvgSourse { get; }
}
