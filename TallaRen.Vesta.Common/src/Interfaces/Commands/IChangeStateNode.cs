/*
 * Hooks to expand or collapse all nodes, with no can-execute check.
 */
namespace TallaRen.Vesta.Common.Interfaces.Commands;

public interface IChangeStateNode
{
    void OnExpandAllNodes();
    void OnCollapseAllNodes();
}
