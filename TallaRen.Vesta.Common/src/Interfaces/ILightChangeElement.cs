/*
 * Paired methods to add and remove a light entity.
 */
namespace TallaRen.Vesta.Common.Interfaces;

public interface ILightChangeElement
{
    public void AddLightEntity();
    public void RemoveLightEntity();
}
