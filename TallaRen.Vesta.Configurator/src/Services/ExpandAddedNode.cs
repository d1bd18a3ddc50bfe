/*
 * Keeps a newly added tree-list node visible. On an Add change it queues work on the UI
 * dispatcher, and that work expands every ancestor of the node.
 */
using System;
using System.Windows;
using TallaRen.Vesta.Configurator.Annotations;
using DevExpress.Data.TreeList;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.TreeList;

namespace TallaRen.Vesta.Configurator.Services;

internal static class ExpandAddedNode
{
    #region Events

    internal static void OnNodeChanged( [NotNull] TreeListNodeChangedEventArgs e )
    {
        if ( e.ChangeType == NodeChangeType.Add )
        {
            // BeginInvoke runs the expansion after the current change notification has been
            // handled; the lambda reads e at that later time.
            Application.Current.Dispatcher.BeginInvoke( new Action( ( ) =>
                                                                    {
                                                                        // A root node has no ancestors, so nothing is
                                                                        // expanded for it.
                                                                        if ( e.Node.ParentNode != null )
                                                                        {
                                                                            ExpandAll( e.Node );
                                                                        }
                                                                    } ) );
        }

    }

    #endregion

    #region public methods

    /// <summary>
    /// Walks up the ParentNode chain and expands each ancestor but not the node itself. For
    /// example, with C under B under root A, B and A are expanded and C is left as it was.
    /// </summary>
    public static void ExpandAll( [NotNull] TreeListNode treeListNode )
    {
        var parentNode = treeListNode.ParentNode;

        while ( parentNode != null )
        {
            parentNode.IsExpanded = true;
            parentNode = parentNode.ParentNode;
        }
    }


    #endregion
}
