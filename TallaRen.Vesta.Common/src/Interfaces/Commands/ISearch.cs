/*
 * Declares one parameterless, void Search operation for implementers to run.
 */
namespace TallaRen.Vesta.Common.Interfaces.Commands;

public interface ISearch
{
    void Search();
}
