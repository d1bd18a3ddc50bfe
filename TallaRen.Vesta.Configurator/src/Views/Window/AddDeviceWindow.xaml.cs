/*
 * Code-behind for the device-adding window, with two tree-list handlers. One gives a custom sort
 * order for device-type nodes. The other expands the row the user clicks and collapses the rest.
 */
using System;
using System.Windows;
using TallaRen.Vesta.Configurator.Models;
using TallaRen.Vesta.Vesta.DB.EntitiesHelper;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.TreeList;
using System.Windows.Input;
using DeviceHelper = TallaRen.Vesta.Vesta.DB.EntitiesHelper.DeviceHelper;

namespace TallaRen.Vesta.Configurator.Views.Window;

/// <summary>
/// Логика взаимодействия для AddDeviceWindow.xaml
/// </summary>
internal sealed partial class AddDeviceWindow : ThemedWindow
{
    public AddDeviceWindow()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Orders nodes by group, then by the device priority from DeviceHelper, then by ordinal text.
    /// If either node is not a DeviceTypeNode, Handled stays false and the grid's default sort
    /// applies.
    /// </summary>
    private void TreeListView_OnCustomColumnSort(object sender, TreeListCustomColumnSortEventArgs e)
    {
        if (e.Node1.Content is not DeviceTypeNode node1 ||
            e.Node2.Content is not DeviceTypeNode node2) return;
        if (node1.Group == node2.Group)
        {
            var priority1 = DeviceHelper.GetDevicePriority(node1.Type);
            var priority2 = DeviceHelper.GetDevicePriority(node2.Type);
            if (priority1 == priority2)
            {
                var result = string.Compare(e.Value1.ToString(), e.Value2.ToString(), StringComparison.Ordinal);
                // Normalizes Compare to -1, 0 or 1. For example, "A" against "B" gives a negative
                // value and therefore -1.
                e.Result = result == 0 ? 0 : (result > 0 ? 1 : -1);
            }
            else
                e.Result = priority1 - priority2 > 0 ? 1 : -1;
        }
        else
            e.Result = (int)node1.Group - (int)node2.Group > 0 ? 1 : -1;

        e.Handled = true;
    }

    private void UIElement_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
    {
        var treeList = (TreeListView)sender;
        var hi = treeList.CalcHitInfo(e.OriginalSource as DependencyObject);
        if (!hi.InRowCell) return;
        var node = treeList.GetNodeByRowHandle(hi.RowHandle);
        // Each top-level node stays expanded only if it is the clicked node or that node's parent,
        // so clicking a child keeps its root open and collapses every other root.
        treeList.Nodes.ForEach(item => item.IsExpanded = item.Id == node.Id || item.Id == node.ParentNode?.Id);
    }
}
