using TallaRen.Vesta.Configurator.Models;
using TallaRen.Vesta.Configurator.Services.Interfaces;
using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Vesta.DB;
using TallaRen.Vesta.Vesta.DB.Entities;
using TallaRen.Vesta.Vesta.DB.Entities.Base;
using TallaRen.Vesta.Vesta.DB.Entities.Devices;
using TallaRen.Vesta.Vesta.DB.EntitiesHelper;
using System;
using System.Collections.Generic;
using System.Linq;
using TallaRen.Vesta.Common;
using DeviceEntry = TallaRen.Vesta.Vesta.DB.Entities.Devices.EntryDevice;
using Color = System.Drawing.Color;

namespace TallaRen.Vesta.Configurator.Services;

/// <summary>
/// Сервис для перетаскивания лучей.
/// </summary>
public sealed class RayDragAndDropService : IZoneDragAndDropService
{
    private IRepositoryManager _manager;

    public RayDragAndDropService(IRepositoryManager manager)
    {
        _manager = manager;
    }

    public void OnDropElements(List<Entity> dragElements, LogicalElement element)
    {
        var first = dragElements.FirstOrDefault();

        switch (first)
        {
            case Device:
            {
                List<LogicalElement> elements = dragElements.Cast<Device>()
                    .SelectMany(device =>
                    {
                        var elements = new List<LogicalElement>();
                        // A fake device that is not dragged with its children is never added
                        // itself. Its active entries are added in its place.
                        if (DeviceTypeHelper.IsFakeDevice(device.Type) && !DeviceTypeHelper.IsDragDeviceAndChildren(device.Type))
                        {
                            // Entries must match the signal type of the ray's first entry child. A
                            // ray without entries falls back to 0.
                            var typeSignal = (element.Children.FirstOrDefault(child => child.Device is DeviceEntry)?.Device as DeviceEntry)?.TypeSignal ?? 0;
                            // Entries already in the ray are skipped, as are entries whose logical
                            // element count has reached their maximum.
                            device.Children.Where(item => item.Active &&
                                        (item is DeviceEntry { TypeSignal: var val } && val == typeSignal) &&
                                        element.Children.All(it => it.Device?.ElementGuid != item.ElementGuid) &&
                                        item.LogicalElements.Count < item.MaxLogicalElement)
                                  .ForEach(item =>
                                  {
                                      elements.Add(new LogicalElement { Parent = element, Device = item, Name = item.Name, AddressString = item.AddressString });
                                      
                                      // The alarm state is updated for each added device so that
                                      // it reflects the target ray.
                                      ZoneHelper.UpdateAlarmStateDevice(item, element.Ray);
                                  });
                        }
                        else
                        {
                            elements.Add(new LogicalElement { Parent = element, Device = device, Name = device.Name, AddressString = device.AddressString });

                            ZoneHelper.UpdateAlarmStateDevice(device, element.Ray);
                        }

                        return elements;
                    }).ToList();
                element.Children.AddRange(elements);
                _manager.AddLogicalElements(elements, false);
                // Validate runs after the children are added, so it sees the new list.
                element.Validate();
                break;
            }
            case LogicalElement:
                dragElements.Cast<LogicalElement>().ForEach(dragElement =>
                {
                    // Sibling rays of the target share its parent, so exits are counted across
                    // that section, excluding the target itself.
                    var rays = element.Parent.Children
                        .Where(item => item.Ray != null && item.ParentGuid == element.ParentGuid &&
                                       item.ElementGuid != element.ElementGuid).ToList();
                    // The exits are copied with ToList because Remove changes the collection
                    // inside the loop.
                    element.Ray.ExitsDevices.ToList().ForEach(item =>
                    {
                        var countBuleRays = rays.Count(ray => ray.Ray.ERayType == ERayType.Zone && ray.Ray.ExitsDevices.Contains(item));
                        var countYellowRays = rays.Where(ray => ray.Ray.ERayType == ERayType.Partition && ray.Ray.ExitsDevices.Contains(item)).SelectMany(it => it.Children).Count();
                        // An exit device may serve at most 4 uses: zones in the same parent
                        // that list it, plus every child of partitions that list it, plus
                        // this ray's own children. For example, 2 zones, 1 partition with 1
                        // child and 2 own children make 5, so the exit is removed from this ray.
                        if (countBuleRays + countYellowRays + element.Children.Count > 4)
                        {
                            element.Ray.ExitsDevices.Remove(item);
                        }
                    });
                });

                break;
        }
    }

    public bool IsElementDrop(Entity entity, LogicalElement logicalElement)
    {
        try
        {
            switch (entity)
            {
                case Device dragDevice:
                {
                    if (logicalElement?.Ray == null)
                    {
                        return false;
                    }

                    // A device may only be dropped into a ray that belongs to its own panel.
                    if (GetMainLogicalElement(logicalElement).Device?.ElementGuid != dragDevice.ParentPanel.ElementGuid)
                    {
                        return false;
                    }

                    if (DeviceTypeHelper.IsFakeDevice(dragDevice.Type) && !DeviceTypeHelper.IsDragDeviceAndChildren(dragDevice.Type))
                    {
                        var devices = dragDevice.Children.Where(item => item.Active && 
                                                                        (item is DeviceEntry { TypeEntry: ETypeEntry.Firefighter } or DeviceEntry { TypeSignal: EEntryTypeSignal.Technologic_pass })).ToList();
                        var entry = logicalElement.Children.FirstOrDefault(item => item.Device is DeviceEntry)?.Device;
                        // The fake device is rejected when none of its fire or technologic-pass
                        // entries may enter the ray's fire zone.
                        bool dragDeviceInDeviceRay = !devices.Any(device => ZoneHelper.IsDeviceDropFireZone(device, logicalElement.Ray));
                        if (dragDeviceInDeviceRay)
                        {
                            return false;
                        }

                        // Only zones accept devices. If the ray already holds an entry, at
                        // least one child entry must be new, within its limit and
                        // signal-compatible. Otherwise it is enough that the fake device itself is
                        // not yet in the ray.
                        return logicalElement.Ray.ERayType == ERayType.Zone
                                ? entry != null
                                      ? devices.Any(item => logicalElement.Children.All(it => it.Device?.ElementGuid != item.ElementGuid) &&
                                                            item.LogicalElements.Count < item.MaxLogicalElement &&
                                                            IsNeedTypeSignal(entry as DeviceEntry, item as DeviceEntry))
                                      : logicalElement.Children.All(item => item.Device?.ElementGuid != dragDevice.ElementGuid)
                                : false;
                    }

                    // A device whose logical element count has reached its maximum is refused.
                    if (dragDevice.LogicalElements.Count >= dragDevice.MaxLogicalElement)
                    {
                        return false;
                    }

                    if (!ZoneHelper.IsDeviceDropFireZone(dragDevice, logicalElement.Ray))
                    {
                        return false;
                    }

                    // An entry dropped into a zone must be new and signal-compatible with
                    // every entry already there. Other devices only need to be absent from the
                    // ray.
                    return logicalElement.Ray.ERayType == ERayType.Zone
                        ? dragDevice is DeviceEntry
                            ? logicalElement.Children.Where(item => item.Device is DeviceEntry)
                                  .All(item => item.Device?.ElementGuid != dragDevice.ElementGuid && IsNeedTypeSignal(dragDevice as DeviceEntry, item.Device as DeviceEntry))
                            : logicalElement.Children.All(item => item.Device?.ElementGuid != dragDevice.ElementGuid)
                        : false;
                }
                case LogicalElement dragElement:
                {
                    if (logicalElement != null && GetMainLogicalElement(logicalElement).ElementGuid == GetMainLogicalElement(dragElement).ElementGuid)
                    {
                        // A logical element without a device is a ray. It may go only under a
                        // partition or to the root.
                        if (dragElement.Device == null)
                        {
                            return logicalElement.Ray is { ERayType: ERayType.Partition } || logicalElement.Parent == null;
                        }

                        if (logicalElement.Ray == null)
                        {
                            return false;
                        }

                        if (!ZoneHelper.IsDeviceDropFireZone(dragElement.Device, logicalElement.Ray))
                        {
                            return false;
                        }
                        return logicalElement.Ray.ERayType == ERayType.Zone
                            ? logicalElement.Children.Where(item => item.Device is DeviceEntry)
                                .All(item => IsNeedTypeSignal(dragElement.Device as DeviceEntry, item.Device as DeviceEntry) && item.Device.ElementGuid != dragElement.Device.ElementGuid)
                            : false;
                            
                    }

                    // This point is reached when the target is null or lies under a different main
                    // element. Only a zone dropped onto a global partition is accepted here.
                    if (logicalElement?.Ray?.ERayType == ERayType.GlobalPartition &&
                    dragElement.Ray?.ERayType == ERayType.Zone)
                    {
                        return true;
                    }

                    break;
                }
            }

            return false;
        }
        catch (Exception e)
        {
            // Any exception makes the drop forbidden after it is logged, so the drag never fails.
            App.Logger.Error(e);
            return false;
        }
    }

    public DragInfos SetTooltipInfo([NotNull] object[] values, object obj)
    {
        DragInfos tooltipInfo = new DragInfos { Color = Color.Transparent };
        if (obj == null)
        {
            return tooltipInfo;
        }
        
        Device? elementDevice = obj as Device ?? (obj as LogicalElement)?.Device;
        tooltipInfo.DragName = obj is Device dragDevice
            ? dragDevice.AddressString + " " + dragDevice.Name
            : obj is LogicalElement dragElement
                ? dragElement.AddressString + " " + dragElement.Name
                : tooltipInfo.DragName;
        // The target logical element is taken from the second value.
        var element = values[1] as LogicalElement;
        if (element != null && elementDevice != null)
        {
            if (element.Ray is { ERayType: ERayType.Zone })
            {
                if (elementDevice.DeviceType.Mode == EDeviceMode.Detector)
                {
                    // The detector limit message appears once the ray holds more than 32
                    // detectors.
                    if (element.Children.Count(item => item.Device.DeviceType.Mode == EDeviceMode.Detector) > Ray.MaxDevicesInZone)
                    {
                        tooltipInfo.Message = ResManager.DetectorInRayMessage;
                    }
                }
                if (element.Ray is { ERayType: ERayType.Zone })
                {
                    // Under algorithm C the warning appears when the device already sits in a ray
                    // of the same parent.
                    if (element.Parent.Ray is { Algorithm: EAlgorithm.C } && element.Parent.Children.Any(item => item.Children.Any(it => it.Device == elementDevice)))
                    {
                        tooltipInfo.Message = ResManager.AlgorithmCWarning;
                    }
                }
            }

            if (!IsElementDrop(obj as Entity, element))
            {
                // A forbidden drop only greys the tooltip. Any message set above stays.
                tooltipInfo.Color = Color.Gray;
            }
        }

        // When a ray group is dropped onto an algorithm C ray that shares any device with it, the
        // same warning is set.
        if (element?.Ray is { Algorithm: EAlgorithm.C } && obj is LogicalElement lE)
        {
            if (element.Children.Any(item => item.Children.Any(d => lE.Children.Any(z => z.Device == d.Device))))
            {
                tooltipInfo.Message = ResManager.AlgorithmCWarning;
            }   
        }
        return tooltipInfo;
    }

    /// <summary>
    /// Источник и устройство должно быть одинакового типа (пожар/технологическое сообщение).
    /// </summary>
    /// <param name="dragDevice"> Перемещаемое устройство. </param>
    /// <param name="deviceLinkRay"> Устройство луча, в который перемещают. </param>
    /// <returns> True, если устройства одинакового типа. </returns>
    private static bool IsNeedTypeSignal(DeviceEntry dragDevice, DeviceEntry deviceLinkRay)
    {
        var typeSignal = deviceLinkRay?.TypeSignal;
        var mainTypeSignal = dragDevice?.TypeSignal;
        // A dragged technologic-pass source fits any ray. Otherwise the signal types must be
        // equal, and two null entries count as equal.
        return typeSignal == mainTypeSignal || mainTypeSignal == EEntryTypeSignal.Technologic_pass;
    }

    private static LogicalElement GetMainLogicalElement(LogicalElement element)
    {
        // For any ray but a global partition, the main element is the first logical element of the
        // ray's panel.
        if (element.Ray != null && element.Ray?.ERayType != ERayType.GlobalPartition)
        {
            return element.Ray.ParentPanel.LogicalElements.FirstOrDefault();
        }

        if (element.Device != null)
        {
            // A panel element is its own main element. For another device, the main element is its
            // panel's first logical element.
            return element.Device is Panel
                ? element
                : element.Device.ParentPanel?.LogicalElements.FirstOrDefault();
        }
        return element;
    }
}
