using System;
using System.Collections.Generic;
using System.Linq;
using TallaRen.Vesta.Configurator.Models;
using TallaRen.Vesta.Configurator.Services.Interfaces;
using TallaRen.Vesta.Common;
using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Common.Enums.Extension;
using TallaRen.Vesta.Vesta.DB;
using TallaRen.Vesta.Vesta.DB.Attributes;
using TallaRen.Vesta.Vesta.DB.Entities;
using TallaRen.Vesta.Vesta.DB.Entities.Base;
using TallaRen.Vesta.Vesta.DB.Entities.Devices;
using TallaRen.Vesta.Vesta.DB.EntitiesHelper;

namespace TallaRen.Vesta.Configurator.Services
{
    /// <summary>
    /// Сервис вод боавки устройств в другую систему
    /// </summary>
    internal sealed class GroupDragAndDropService : IZoneDragAndDropService
    {
        private readonly IRepositoryManager _manager;        
        
        /// <summary>
        /// Конструктор классa
        /// </summary>
        /// <param name="manager">Репозитории</param>
        public GroupDragAndDropService(IRepositoryManager manager)
        {
            _manager = manager;
        }
        /// <summary>
        /// Обработка входящих параметров для отображения ToolTip
        /// </summary>
        /// <param name="values">Аргументы ToolTip</param>
        /// <param name="obj">Перетаскиваемое устройство</param>
        /// <returns>возвращает DragInfos</returns>
        public DragInfos SetTooltipInfo([NotNull]object[] values, object obj)
        {
            var info = new DragInfos { Color = System.Drawing.Color.Transparent };
            
            if (obj == null)
            {
                return info;
            }
            
            var device = (obj as Device ?? ((obj as LogicalElement) != null ? ((LogicalElement)obj).Device : null));
            var logicalElement = values[1] as LogicalElement;
            info.DragName = obj is Device ? ((Device)obj).AddressString + @" " + ((Device)obj).Name : (obj is LogicalElement ? (((LogicalElement)obj).AddressString + @" " + ((LogicalElement)obj).Name) : info.DragName);
            if (logicalElement == null || device == null)
            {
                return info;
            }
            //Проверка на возможность установки устройства/групы в Zone
            if (logicalElement.Group?.IsSoundZone == true && !IsElementDrop(device, logicalElement) && !IsOnePanelDevice(logicalElement, device))
            {
                info.Message = device is ExitDevice ? ResManager.ExitValidationForZone : (device is EntryDevice ? ResManager.EntryValidationForZone : info.Message);
            }
            if (!IsElementDrop((Entity)obj, logicalElement))
            {
                info.Color = System.Drawing.Color.Gray;
            }
            return info;
        }
        /// <summary>
        /// Собітые установки группы в устройство 
        /// </summary>
        /// <param name="dragElements">Перетаскиваемые устройства</param>
        /// <param name="element">Элемент родитель</param>
        public void OnDropElements(List<Entity> dragElements, LogicalElement element)
        {
            // A drop onto the input or output branch is handled as a drop onto the group that owns
            // them, so both branches are looked up from that group.
            element = element.GroupDevice is EGroupDevice.Exit or EGroupDevice.Entry ? element.Parent! : element;
            // First throws when the group has no output branch, while the input branch may be
            // absent and is null-checked below.
            var exitElement = element.Children.First(i => i.GroupDevice == EGroupDevice.Exit);
            var entryElement = element.Children.FirstOrDefault(i => i.GroupDevice == EGroupDevice.Entry);
            // Only the first dragged element picks the branch, and the whole list is then cast to
            // that type, so a mixed selection throws on Cast.
            switch (dragElements.FirstOrDefault())
            {
                case Device:
                    var entryElements = new List<LogicalElement>();
                    var exitElements = new List<LogicalElement>();
                    dragElements.Cast<Device>().ForEach(device =>
                    {
                        // A container device that is not dragged with its children is never placed
                        // itself. Only its active children that are not fire entries, are not yet
                        // in this group tree and still have free links are added.
                        if (DeviceTypeHelper.IsFakeDevice(device.Type) && !DeviceTypeHelper.IsDragDeviceAndChildren(device.Type))
                        {
                            device.Children.Where(item => item.Active &&
                                                          (!(item is EntryDevice) || ((EntryDevice)item).TypeEntry != 
                                                           ETypeEntry.Firefighter) && EnumerableEx.Return(element).Expand(it => it.Children).Where(it => it.Device != null).All(it => it.Device?.ElementGuid != item.ElementGuid) && item.LinkZoneCount < item.MaxLogicalElement)
                                .ForEach(item => AddNewLogicalElementInSystem(item, exitElements, entryElements));
                            // This return ends only the lambda for this device, and the loop goes
                            // on with the next dragged device.
                            return;
                        }
                        // Devices dragged together with their children go to the input branch even
                        // when they are not entry devices.
                        var isEntry = device is EntryDevice || DeviceTypeHelper.IsDragDeviceAndChildren(device.Type);
                        var newElement = new LogicalElement
                        {
                            Parent = isEntry ? entryElement : exitElement,
                            Device = device,
                            Name = device.Name,
                            AddressString = device.AddressString
                        };
                        (isEntry ? entryElements : exitElements).Add(newElement);
                    });  
                    // New elements are attached to the tree before they are stored, and Validate
                    // runs once after the whole batch. When there is no input branch, input
                    // elements are still stored but are not attached.
                    entryElement?.Children.AddRange(entryElements);
                    exitElement.Children.AddRange(exitElements);
                    _manager.AddLogicalElements(entryElements);
                    _manager.AddLogicalElements(exitElements);
                    element.Validate();
                    break;
                case LogicalElement:
                    dragElements.Cast<LogicalElement>().ForEach(ChangeParentLogicalElement);
                    break;
            }
            return;
            //Создание записи логического устройства, если устройство имеет детей(BSI и др) то и детей в соответствии с условиями включаем в систему
            void AddNewLogicalElementInSystem(Device item, List<LogicalElement> elementsExit, List<LogicalElement> elementsEntry)
            {
                // Signals of the General category may only go into the general group.
                if (IsNoGeneralSignal(item) && element.Group?.IsGeneralGroup != true)
                {
                    return;
                }

                // In the general group a child is skipped unless the general group accepts it,
                // as in the drop check.
                if (element.Group?.IsGeneralGroup == true && !ZoneHelper.IsDeviceDropGeneralGroup(item, element.Group!))
                {
                    return;
                }

                // Fire zone outputs are never added through a container device.
                if (IsFireZoneSignal(item))
                {
                    return;
                }

                var logicalElement = new LogicalElement
                {
                    Parent = item is EntryDevice ? entryElement : exitElement,
                    Device = item,
                    Name = item.Name,
                    AddressString = item.AddressString
                };
                (item is EntryDevice ? elementsEntry : elementsExit).Add(logicalElement);
            }

            //Перенос логического устройства в соответствии с типом зоны
            void ChangeParentLogicalElement(LogicalElement logicalElement)
            {
                if (logicalElement.Device == null)
                {
                    return;
                }

                // Bistable devices count as inputs, so moving an element can shift it between
                // branches.
                var entity = (logicalElement.Device is EntryDevice || logicalElement.Device.DeviceType.Mode == EDeviceMode.Bistable) ? entryElement : exitElement;
                // The element is added to the new branch before it is removed from the old parent.
                // If the new branch is null, the element stays where it is.
                if (entity == null)
                {
                    return;
                }
                entity.Children.Add(logicalElement);
                logicalElement.Parent!.Children.Remove(logicalElement);
                logicalElement.Parent = entity;
            }
        }

        /// <summary>
        /// Проверка на возможность добавления устройства в Zone
        /// </summary>
        /// <param name="entity">Добавляемая сущность</param>
        /// <param name="logicalElement">Элемент для добавления</param>
        /// <returns></returns>
        public bool IsElementDrop(Entity entity, LogicalElement logicalElement)
        {
            try
            {
                // As in OnDropElements, a branch target is checked as its parent group.
                logicalElement = logicalElement?.GroupDevice is EGroupDevice.Entry or EGroupDevice.Exit ? logicalElement.Parent : logicalElement;
                switch (entity)
                {
                    //Устройства типа BSI и т.п
                    case Device device when logicalElement?.Group != null:
                    {
                        // A container device is allowed when at least one of its eligible children
                        // could be placed.
                        if (DeviceTypeHelper.IsFakeDevice(device.Type) && !DeviceTypeHelper.IsDragDeviceAndChildren(device.Type))
                        {
                            var children = GetNeedChildren(device);
                            if (logicalElement.Group.IsGeneralGroup)
                            {
                                return children.Any(item => ZoneHelper.IsDeviceDropGeneralGroup(item, logicalElement.Group)); 
                            }
                            //Если вставляем на панель частных сигналов и в BSI есть устройства не принадлежащие к системным сигналам, то фейл
                            if (IsOnePanelDevice(logicalElement, device) || children.All(IsNoGeneralSignal))
                            {
                                return false; 
                            }
                            var devices = GetAllDevices(logicalElement);
                            return children.Any(item => devices.All(it => it.Device!.ElementGuid != item.ElementGuid));
                        }

                        // Capacity counts existing logical elements plus devices reached through
                        // exit rays; a device that has reached its maximum is refused.
                        if (device.LinkZoneCount >= device.MaxLogicalElement)
                        {
                            return false;
                        }

                        if (logicalElement.Group.IsGeneralGroup)
                        {
                            return ZoneHelper.IsDeviceDropGeneralGroup(device, logicalElement.Group);
                        }

                        if (IsOnePanelDevice(logicalElement, device) || IsNoGeneralSignal(device))
                        {
                            return false;
                        }

                        // A sound zone rejects check outputs and check inputs. Duplicates are not
                        // looked for here, unlike in the ordinary group below.
                        if (logicalElement.Group.IsSoundZone)
                        {
                            return !(device is ExitDevice exitDevice && ExitHelper.IsExitCheck(exitDevice.Signal)) &&
                                   !EntryHelper.IsEntryCheck((device as EntryDevice)?.TypeEntry, (device as EntryDevice)?.TypeSignal);
                        }
                        // An ordinary group refuses a device that already appears anywhere in its
                        // subtree.
                        return GetAllDevices(logicalElement).All(item => item.Device!.ElementGuid != device.ElementGuid);
                    }
                    //Перетаскиваем устройство/зону в зону
                    case LogicalElement { Device: { } device2 } when logicalElement?.Group != null:
                        if (logicalElement.Group.IsSoundZone)
                        {
                            return !(device2 is ExitDevice exitDevice2 && ExitHelper.IsExitCheck(exitDevice2.Signal)) && !EntryHelper.IsEntryCheck((device2 as EntryDevice)?.TypeEntry, (device2 as EntryDevice)?.TypeSignal);
                        }
                        // Moving an element is allowed only within its own panel and only if the
                        // device is not already in the target subtree.
                        return !IsOnePanelDevice(logicalElement, device2) && GetAllDevices(logicalElement).All(item => item.Device!.ElementGuid != device2.ElementGuid);

                    default:
                        return false;
                }
            }
            catch (Exception ex)
            {
                // Any failure in the checks, for example a device without a parent panel, is
                // logged and treated as a refused drop, so the drag UI does not throw.
                App.Logger.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Необходимые устройства для педеачи в зону
        /// </summary>
        /// <param name="device">Перетаскиваемое устройство</param>
        /// <returns></returns>
        private static List<Device> GetNeedChildren(Device device)
        {
            // The same capacity test as for single devices is used, and only non-fire entries and
            // non-fire-zone outputs qualify. Other device kinds are always excluded.
            return device.Children.Where(item => item.Active && item.LinkZoneCount < item.MaxLogicalElement && (item is EntryDevice entryDevice && entryDevice.TypeEntry != ETypeEntry.Firefighter || item is ExitDevice exitDevice && exitDevice.Signal.GetCategory() != "FireZone")).ToList();
        }
        
        /// <summary>
        /// Получить все устройства в зоне
        /// </summary>
        /// <param name="logicalElement">Элемент зоны</param>
        /// <returns>возвращает все устройства в зоне</returns>
        private static IEnumerable<LogicalElement> GetAllDevices(LogicalElement logicalElement)
        {
            // The walk covers the given element itself and every descendant at any depth, and
            // keeps only the elements bound to a device.
            return EnumerableEx.Return(logicalElement).Expand(item => item.Children).Where(item => item.Device != null);
        }

        /// <summary>
        /// Проверка устройство ли принадлежит гловной системе
        /// </summary>
        /// <param name="logicalElement">Элемент зоны</param>
        /// <param name="device">Проверяемое устройство</param>
        /// <returns>возвращает true, если устройство не принадлежит панели зоны</returns>
        private static bool IsOnePanelDevice(LogicalElement logicalElement, Device device)
        {
            var element = GetMainLogicalElement(logicalElement);
            // This returns true when the device is on a different panel, and also when the tree
            // root has no device. A device without a parent panel throws here.
            return element.Device == null || element.Device.ElementGuid != device.ParentPanel!.ElementGuid;
        }

        /// <summary>
        /// Проверка не является ли устройство системным
        /// </summary>
        /// <param name="device">Проверяемое устройство</param>
        /// <returns>возвращает true если устройство не системное</returns>
        private static bool IsNoGeneralSignal(Device device)
        {
            // Despite the name, this returns true for outputs whose signal category is General.
            return device is ExitDevice exitDevice && exitDevice.Signal.GetCategory() == "General";
        }
        
        /// <summary>
        /// Проверка не является ли устройство пожарным
        /// </summary>
        /// <param name="device">Проверяемое устройство</param>
        /// <returns>возвращает true если устройство пожарное</returns>
        private static bool IsFireZoneSignal(Device device)
        {
            return device is ExitDevice exitDevice && exitDevice.Signal.GetCategory() == "FireZone";
        }

        /// <summary>
        /// Возвращает основную сисиему из всей иерархии зоны
        /// </summary>
        /// <param name="element">Элемент зоны</param>
        /// <returns>Гловный элемент зоны</returns>
        private static LogicalElement GetMainLogicalElement(LogicalElement element)
        {
            // Walks up to the tree root, which is expected to be the panel element.
            while (element.Parent != null)
            {
                element = element.Parent;
            }
            return element;
        }
    }
}
