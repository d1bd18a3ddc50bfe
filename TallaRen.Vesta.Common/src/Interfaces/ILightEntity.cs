/*
 * Lights a related element, and separately unsubscribes from that lighting.
 */
namespace TallaRen.Vesta.Common.Interfaces;

public interface ILightEntity
{
    void LightRelatedElement();
    void UnsubscribeLightElement();
}
