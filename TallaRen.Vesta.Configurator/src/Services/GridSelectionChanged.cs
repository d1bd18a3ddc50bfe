/*
 * Selection-change handlers for grids that pick additional or reserve groups for a logical
 * element. Each handler finds selected groups whose links would lead back to the element's group
 * or one of its parent groups. It queues their removal on the dispatcher, along with a failure
 * message. It then applies a cap of four selected items, and that trim is also queued on the
 * dispatcher.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using TallaRen.Vesta.Configurator.Annotations;
using TallaRen.Vesta.Configurator.Templates;
using TallaRen.Vesta.Common;
using TallaRen.Vesta.Vesta.DB.Entities;
using DevExpress.Xpf.Grid;

namespace TallaRen.Vesta.Configurator.Services;

public static class GridSelectionChanged
{
    #region Events

    /// <summary>
    /// With five or more items selected, a trim is queued.
    /// </summary>
    private const int MaxCountSelectedItems = 4;

    /// <summary>
    /// When the count exceeds the cap, one item is removed later: the grid's SelectedItem, read at
    /// the moment the queued action runs. For example, with 5 selected, one removal is queued,
    /// leaving 4.
    /// </summary>
    private static void OnSelectionChanged( [NotNull]RoutedEventArgs e )
    {
        // The cast throws if the event's OriginalSource is not a GridControl.
        var grid = (GridControl)e.OriginalSource;
        var selectedItems = grid.SelectedItems;

        if( selectedItems == null ) return;

        if ( selectedItems.Count > MaxCountSelectedItems )
        {
            Application.Current.Dispatcher.BeginInvoke( new Action( ( ) =>
                                                                    {
                                                                        grid.SelectedItems.Remove( grid.SelectedItem );
                                                                    } ) );
        }
    }

    public static void OnSelectionChangedAdditionalGroups( [NotNull] GridSelectionChangedEventArgs e, [NotNull] LogicalElement logicalElement )
    {
        var grid = (GridControl)e.OriginalSource;
        // The Expand sequence is the element's group followed by every group reached recursively
        // through ParentAdditionalGroups. It is lazy and is walked again on each Contains call.
        var parents = EnumerableEx.Return( logicalElement.Group ).Expand( item => item.ParentAdditionalGroups );

        // If SelectedItems is not an ObservableCollection<object>, the loop check is skipped but
        // the count cap still applies.
        var observableCollection = grid.SelectedItems as ObservableCollection<object>;

        if ( observableCollection != null )
            observableCollection.ForEach( item =>
                                          {
                                              // Each selected item is cast to Group and expanded
                                              // through AdditionalGroups. If any reached group is
                                              // the element's group or one of its parents, the
                                              // selection would close a loop. Selecting the
                                              // element's own group matches at once, because
                                              // Return includes the item itself.
                                              if ( EnumerableEx.Return( (Group)item ).Expand( it => it.AdditionalGroups ).Any( x => parents.Contains( x ) ) )
                                              {
                                                  // Removal is deferred because ForEach is still
                                                  // enumerating SelectedItems, and changing the
                                                  // collection during the walk is not allowed.
                                                  Application.Current.Dispatcher.BeginInvoke( new Action( ( ) =>
                                                                                                          {
                                                                                                              grid.SelectedItems.Remove( item );
                                                                                                              Ask.Failed( ResManager.LoopingAdditionalGroupMsg );
                                                                                                          } ) );
                                              }
                                          } );

        // Looping items whose removal is only queued are still counted at this point.
        OnSelectionChanged( e );
    }

    public static void OnSelectionChangedReservGroups( [NotNull] GridSelectionChangedEventArgs e, [NotNull]LogicalElement logicalElement )
    {
        var grid = (GridControl)e.OriginalSource;
        // Same as the additional-group handler, but it follows ParentReservGroups and ReservGroups
        // and reports LoopingReservGroupMsg.
        var parents = EnumerableEx.Return( logicalElement.Group ).Expand( item => item.ParentReservGroups );

        var observableCollection = grid.SelectedItems as ObservableCollection<object>;

        if ( observableCollection != null )
            observableCollection.ForEach( item =>
                                          {
                                              if ( EnumerableEx.Return( (Group)item ).Expand( it => it.ReservGroups ).Any( x => parents.Contains( x ) ) )
                                              {
                                                  Application.Current.Dispatcher.BeginInvoke( new Action( ( ) =>
                                                                                                          {
                                                                                                              grid.SelectedItems.Remove( item );
                                                                                                              Ask.Failed( ResManager.LoopingReservGroupMsg );
                                                                                                          } ) );
                                              }
                                          } );

        OnSelectionChanged( e );
    }

    #endregion
}
