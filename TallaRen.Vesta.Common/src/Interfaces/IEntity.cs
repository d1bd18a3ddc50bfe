/*
 * Integer Id required of every IRepository item type.
 */
namespace TallaRen.Vesta.Common.Interfaces;

public interface IEntity
{
    public int Id { get; set; }
}
