/*
 * Backs a report of device counts per type and a panel device list, and fills two custom grid
 * totals that the view requests through CustomSummaryCommand, chosen by the summary item's tag.
 */
using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Configurator.Annotations;
using TallaRen.Vesta.Configurator.Models;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Xpf;
using DevExpress.Xpf.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace TallaRen.Vesta.Configurator.ViewModels.Windows;

internal sealed class DeviceTypeReportViewModel(Dictionary<EDeviceType, int> systems, List<PanelDevice> panels) :
    ViewModelBase
{
    public Dictionary<EDeviceType, int> Systems { get; } = systems;

    public List<PanelDevice> Panels { get; } = panels;

    [NotNull]
    public ICommand CustomSummaryCommand => new DelegateCommand<NodeSummaryArgs>(OnCustomSummary);

    private void OnCustomSummary(NodeSummaryArgs e)
    {
        switch (((SummaryDefinition)e.SummaryItem).Tag.ToString())
        {
            case "CountDeviceType":
                // Number of distinct device types among the panel devices.
                e.TotalValue = Panels.Select(item => item.Type).Distinct().Count();
                break;
            case "CountDevices":
                // Children add their Number and each item without a ParentId adds one, so two
                // children numbered 3 and 5 plus one root item give 9.
                e.TotalValue = Panels.Where(item => item.ParentId != null).Select(item => item.Number).Sum() +
                               Panels.Where(item => item.ParentId == null).Count();
                break;
            default:
                break;
        }
    }
}
