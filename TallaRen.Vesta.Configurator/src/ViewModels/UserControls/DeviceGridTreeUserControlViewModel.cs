/*
 * View model behind a tree grid of devices. It keeps helper collections (root devices, panels,
 * free addresses, floors, descriptions) in step with the selected device, and decides which add,
 * remove, copy/cut/paste, hide, edit, version and settings actions are allowed. Selecting a device
 * rebuilds RootDevices and Panels from Devices and raises the counter and tooltip properties so
 * bound controls re-query them. Add, remove and paste run inside TreeViewService.UpdateData. A row
 * double-click routes by the current column to the add form, an edit form, or switching a
 * multi-input module sub-device on or off. EEditFormShow remembers which edit form was opened, so
 * UpdateTextForLoadingIfNeed applies the matching follow-up.
 */
using TallaRen.Vesta.Common;
using Panel = TallaRen.Vesta.Vesta.DB.Entities.Devices.Panel;
using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Common.Extensions;
using TallaRen.Vesta.Common.Interfaces.Commands;
using TallaRen.Vesta.Configurator.Annotations;
using TallaRen.Vesta.Configurator.Models.Enum;
using TallaRen.Vesta.Configurator.Services.Behaviors;
using TallaRen.Vesta.Configurator.Services.Interfaces;
using TallaRen.Vesta.Configurator.ViewModels.Base;
using TallaRen.Vesta.Configurator.ViewModels.Windows;
using TallaRen.Vesta.Configurator.Views.UserControls;
using TallaRen.Vesta.Vesta.DB;
using TallaRen.Vesta.Vesta.DB.Entities;
using TallaRen.Vesta.Vesta.DB.Entities.Devices;
using TallaRen.Vesta.Vesta.DB.EntitiesHelper;
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Grid;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using Settings = TallaRen.Vesta.Configurator.Properties.Settings;

namespace TallaRen.Vesta.Configurator.ViewModels.UserControls
{
    public sealed class DeviceGridTreeUserControlViewModel :
        DeviceViewModel,
        IAddElement,
        IRemoveElement,
        ICopyPasteElement,
        IHideElement,
        IEditElement,
        IGetVersion,
        IShowSettings,
        ISystemDevices
    {
        private readonly IConfigurationService configurationService;
        private readonly IDeviceService deviceService;
        private readonly ICopyPasteDeviceService copyPasteDeviceService;
        private readonly GetVersionViewModel getVersionViewModel;
        /// <summary>
        /// Which edit form was last opened. UpdateTextForLoadingIfNeed reads it to choose what to
        /// write back to the device.
        /// </summary>
        private EEditFormShow eEditFormShow;
        private Device? selectedDevice;
        /// <summary>
        /// This field and the next stay null until their properties first resolve the service,
        /// which is then cached.
        /// </summary>
        private IDockLayoutManagerService? dockLayoutManagerService;
        private IAutoHideGroupService? autoHideGroupService;

        /// <summary>
        /// Cleared and refilled from GeneralSetting on every RefreshCollection.
        /// </summary>
        public ObservableCollection<string> Floors { get; set; } = new ObservableCollection<string>();

        public DeviceGridTreeUserControlViewModel(
            IElementService elementService,
            ICopyPasteDeviceService copyPasteDeviceService,
            IConfigurationService configurationService,
            GetVersionViewModel getVersionViewModel,
            IRepositoryManager manager,
            IDeviceService deviceService)
            : base(manager, elementService)
        {
            this.copyPasteDeviceService = copyPasteDeviceService;
            this.configurationService = configurationService;
            this.getVersionViewModel = getVersionViewModel;
            this.deviceService = deviceService;

            // This class creates these collections once and afterwards only clears and refills
            // them, so bindings keep seeing the same instances.
            RootDevices = new ObservableCollection<Device>();
            Panels = new ObservableCollection<Device>();

            Descriptions = new ObservableCollection<Description>();

            FreeAddress = new ObservableCollection<string>();

            // Devices is fixed here to Manager.AllDevices. RootDevices and Panels are filtered
            // from it on each selection change.
            Devices = Manager.AllDevices;
        }

        public override Device? SelectedDevice
        {
            get => selectedDevice;
            set
            {
                // SetValue returns false when the value is unchanged, so reselecting the same
                // device skips all the rebuild work below.
                if (!SetValue(ref selectedDevice, value)) return;

                // When the selection becomes null, FreeAddress keeps its previous contents.
                if (SelectedDevice is not null)
                {
                    FreeAddress.Clear();
                    FreeAddress.AddRange(SelectedDevice.GetFreeAddress());
                }

                ElementName = SelectedDevice?.Name ?? ResManager.Device;

                // Both lists are rebuilt from the whole device list on every selection change.
                // They therefore pick up devices added or removed since the last selection.
                RootDevices.Clear();
                Panels.Clear();

                Devices
                    .Where(item => item.DeviceType.IsRootDevice)
                    .ForEach(RootDevices.Add);

                Devices
                    .Where(item => item.DeviceType.Mode == EDeviceMode.Panel)
                    .ForEach(Panels.Add);

                // These properties are computed from SelectedDevice and have no backing fields, so
                // they must be raised by hand for bindings to refresh.
                RaisePropertiesChanged(nameof(AddElementToolTip),
                    nameof(PanelProgressText),
                    nameof(DetectorProgressText),
                    nameof(IsPanelCounterEnable),
                    nameof(IsDetectorCounterEnable));

                // LogicalElements is re-announced only when a section is selected.
                if (SelectedDevice?.DeviceType.Mode == EDeviceMode.Section)
                {
                    RaisePropertyChanged(nameof(LogicalElements));
                }
            }
        }

        public override ObservableCollection<Device> Devices { get; }

        [NotNull]
        public string PanelProgressText
        {
            get
            {
                // Uses the parent panel's address. If there is none, it uses the device's own
                // address when the device is itself a panel, and otherwise empty. For example, a
                // device under a panel whose AddressString is "3" yields "№3". With no selection
                // the result is empty and gets no prefix.
                string? panelCounterText =
                    SelectedDevice?.ParentPanel?.AddressString ??
                    (SelectedDevice?.DeviceType.Mode == EDeviceMode.Panel ? SelectedDevice.AddressString : string.Empty);

                return string.IsNullOrEmpty(panelCounterText)
                    ? panelCounterText
                    : $"№{panelCounterText}";
            }
        }

        /// <summary>
        /// A null selection counts as zero children, so the counter is disabled.
        /// </summary>
        public bool IsPanelCounterEnable => (SelectedDevice?.ChildrenCount ?? 0) != 0;

        [NotNull]
        public string DetectorProgressText
        {
            get
            {
                // A detector shows its own address. This check comes first, so it wins even if
                // DeviceTypeHelper would also class the type as a Vesta detector.
                if (SelectedDevice?.Type == EDeviceType.Detector)
                {
                    return $"№{SelectedDevice.AddressString}";
                }

                // The pattern copies the nullable type into type so IsVestaDetector receives a
                // non-null value. Such devices show their parent's address instead of their own.
                if (SelectedDevice?.Type is var type && type is not null && DeviceTypeHelper.IsVestaDetector(type.Value))
                {
                    return $"№{SelectedDevice?.Parent.AddressString}";
                }

                return string.Empty;
            }
        }

        public bool IsDetectorCounterEnable => (SelectedDevice?.DetectorChildrenCount ?? 0) != 0;

        public EEditFormShow EEditFormShow
        {
            get => eEditFormShow;
            set => SetValue(ref eEditFormShow, value);
        }

        public ObservableCollection<Device> RootDevices { get; }

        public ObservableCollection<Device> Panels { get; }

        public ObservableCollection<string> FreeAddress { get; set; }

        public ObservableCollection<Description> Descriptions { get; set; }

        /// <summary>
        /// Descriptions holds the subset of this collection that has a parent.
        /// </summary>
        public ObservableCollection<Description> FullDescriptions => Manager.AllDescriptions;

        public IEnumerable<LogicalElement> LogicalElements
        {
            get
            {
                // Re-filtered on every read through IsNeedLogicalElement, so the result always
                // reflects the manager's current elements.
                return Manager.AllLogicalElements.Where(IsNeedLogicalElement);
            }
        }

        [NotNull]
        public ICommand UpdateTextForLoadingIfNeedCommand => new DelegateCommand<TreeListControl>(UpdateTextForLoadingIfNeed);

        /// <summary>
        /// Editable when the device already has an address, or when its type allows serial-number
        /// editing.
        /// </summary>
        public bool IsSerialNumberEditable => SelectedDevice?.Address is not null || SelectedDevice?.DeviceType.IsSerialNumberEditable == true;

        public bool CanEditElementCommandExecute(object grid)
        {
            // Requires an active device whose type is none of the three listed detector kinds and
            // whose type does not mark its children read-only.
            return SelectedDevice is { Active: true } and { Type: not (EDeviceType.EpsDetector or EDeviceType.ApsDetector or EDeviceType.MscDetector) } &&
                !SelectedDevice.DeviceType.IsChildrenReadOnly;
        }

        public override void OnShowEditElementCommandExecuted(object grid)
        {
            // Types edited through a device configuration, and loops, open the add-element dialog
            // instead of the inline edit form. SelectedDevice must be non-null here.
            bool showAddElement =
                DeviceTypeHelper.IsEditDeviceConfig(SelectedDevice.Type) ||
                SelectedDevice.Type is EDeviceType.Loop or EDeviceType.LoopM20DX;

            if (showAddElement)
            {
                OnShowAddElementCommandExecuted();
            }
            else
            {
                // All marks the general edit form. When that form is closed,
                // UpdateTextForLoadingIfNeed applies neither follow-up.
                EEditFormShow = EEditFormShow.All;
                base.OnShowEditElementCommandExecuted(grid);
            }
        }

        public override void RefreshCollection()
        {
            // Descriptions and Floors are refreshed before the base refresh runs.
            UpdateDescriptions();
            Floors.Clear();
            Floors.AddRange(DeviceHelper.GetFloors(GeneralSetting));

            base.RefreshCollection();
        }

        private void UpdateDescriptions()
        {
            Descriptions.Clear();
            // Only descriptions that have a parent are offered. Top-level ones remain in
            // FullDescriptions only.
            Descriptions.AddRange(FullDescriptions.Where(item => item.Parent is not null));
        }

        public override void OnWindowLoaded()
        {
            // A saved layout is applied only if one is stored. Otherwise the grid keeps its
            // default layout.
            if (!string.IsNullOrEmpty(Settings.Default.DeviceGridLayout))
            {
                LayoutSerializationService.Deserialize(Settings.Default.DeviceGridLayout);
            }
        }

        public override void SaveLayout()
        {
            Settings.Default.DeviceGridLayout = LayoutSerializationService.Serialize();
            base.SaveLayout();
        }

        [NotNull]
        public override Lazy<UserControl> RestoreSettingsControl()
        {
            // Clearing the stored layout makes the next OnWindowLoaded skip deserialization,
            // unless SaveLayout stores a layout again first. The returned control is a fresh view
            // bound to this same view model.
            Settings.Default.DeviceGridLayout = null;
            return new Lazy<UserControl>(
                new DeviceGridTreeUserControl
                {
                    DataContext = this,
                });
        }

        private void UpdateTextForLoadingIfNeed([NotNull] TreeListControl treeList)
        {
            // The edit form is closed first. The follow-up then depends on which form the
            // double-click or edit command opened.
            treeList.View.CloseEditForm();

            if (EEditFormShow is EEditFormShow.TextForLoading)
            {
                SelectedDevice.IsUniqTextForLoading = true;
            }

            if (EEditFormShow is EEditFormShow.None or EEditFormShow.Serial)
            {
                // None is treated the same as Serial. State becomes true only when a non-empty
                // serial number is present, so a null or empty serial leaves State false.
                SelectedDevice.State = !string.IsNullOrEmpty(SelectedDevice.SerialNumber);
            }
        }

        [NotNull]
        public ICommand RowDoubleClickCommand =>
            new DelegateCommand<RowDoubleClickEventArgs>(OnRowDoubleClick, CanRowDoubleClick);

        private void OnRowDoubleClick([NotNull] RowDoubleClickEventArgs e)
        {
            // The grid is found by casting the event source to a TreeListView and taking its
            // parent. The current column's field name then selects the action.
            var view = (TreeListControl)((TreeListView)e.OriginalSource).Parent;
            var column = view.CurrentColumn;

            if (SelectedDevice is null)
            {
                return;
            }

            // Cases are tried in order. The first Name case applies only when adding is allowed;
            // otherwise the later plain Name case handles toggling multi-input module sub-devices.
            switch (column?.FieldName)
            {
                case nameof(Device.Name) when CanAddElementViewCommandExecute():
                    {
                        OnShowAddElementCommandExecuted();
                        break;
                    }
                // The serial form also opens for MSC detectors, which CanEditElementCommandExecute
                // otherwise rejects. It never opens for types edited through a device
                // configuration.
                case nameof(Device.SerialNumber) when (CanEditElementCommandExecute(view)
                                                       || SelectedDevice.Type is EDeviceType.MscDetector)
                                                      && !DeviceTypeHelper.IsEditDeviceConfig(SelectedDevice.Type):
                    {
                        base.OnShowEditElementCommandExecuted(view);
                        EEditFormShow = EEditFormShow.Serial;
                        break;
                    }
                // && binds tighter than ||, so a type with read-only children opens the
                // text-for-loading form even when the checks before the || fail.
                case nameof(Device.TextForLoading) when CanEditElementCommandExecute(view) && !DeviceTypeHelper.IsEditDeviceConfig(SelectedDevice.Type)
                                                        && !SelectedDevice.DeviceType.IsSerialNumberEditable
                                                        || SelectedDevice.DeviceType.IsChildrenReadOnly:
                    {
                        base.OnShowEditElementCommandExecuted(view);
                        EEditFormShow = EEditFormShow.TextForLoading;
                        break;
                    }
                case nameof(Device.Name):
                    {
                        // Toggling applies only to multi-input module sub-devices outside a
                        // drivers branch. Each check below can veto it.
                        if (DeviceTypeHelper.IsMultiInputModule(SelectedDevice.Type)
                            && SelectedDevice.DeviceType.Mode != EDeviceMode.Drivers)
                        {
                            // If ParentPanel is null, the lifted comparison is false and the
                            // toggle continues.
                            if (!SelectedDevice.Active && SelectedDevice.ParentPanel?.ChildrenBusyAddressCount < 1)
                            {
                                return;
                            }

                            // Sub-devices are switched in type order: an active device cannot be
                            // switched off while the next type in the chain is active. Single
                            // throws if the parent has no child of that type, or more than one.
                            if (SelectedDevice.Active
                                && DeviceTypeHelper.GetNextDevice(SelectedDevice.Type) is not null
                                && SelectedDevice.Parent.Children.Single(item => item.Type == DeviceTypeHelper.GetNextDevice(SelectedDevice.Type)).Active)
                            {
                                return;
                            }

                            // Likewise, an inactive device cannot be switched on while the
                            // previous type in the chain is inactive. For a chain A, B, C, C turns
                            // on only after B, and B turns off only after C.
                            if (!SelectedDevice.Active
                                && DeviceTypeHelper.GetPreviousDevice(SelectedDevice.Type) is not null
                                && !SelectedDevice.Parent.Children.Single(item => item.Type == DeviceTypeHelper.GetPreviousDevice(SelectedDevice.Type)).Active)
                            {
                                return;
                            }

                            if (!SelectedDevice.Active)
                            {
                                // The address is assigned before Active flips on. It is derived
                                // from the parent, the root devices and the device type.
                                SelectedDevice.Address = DeviceHelper.GetAddress(
                                    SelectedDevice.Parent,
                                    RootDevices,
                                    SelectedDevice.DeviceType);
                            }

                            SelectedDevice.Active = !SelectedDevice.Active;

                            // Switching off frees the address and removes the device from zones.
                            // When inactive devices are hidden, the device is also dropped from
                            // Devices, since IsNeedDevice would no longer show it.
                            if (!SelectedDevice.Active)
                            {
                                SelectedDevice.Address = null;

                                if (IsHidden)
                                {
                                    Devices.Remove(SelectedDevice);
                                }

                                Manager.RemoveDeviceInZone(SelectedDevice);
                            }

                            // The SelectedDevice reference has not changed, so it is raised
                            // explicitly to refresh bindings that read its members.
                            RaisePropertyChanged(nameof(SelectedDevice));
                            ClearHistory();
                        }
                        break;
                    }
            }

            // Set whether or not a case matched. The early returns above leave the event
            // unhandled.
            e.Handled = true;
        }

        private bool CanRowDoubleClick => SelectedDevice is not null;

        public void OnShowAddElementCommandExecuted()
        {
            // Nothing changes unless ElementService.AddDevice returns true.
            if (!ElementService.AddDevice(SelectedDevice!))
            {
                return;
            }

            TreeViewService.UpdateData(() =>
            {
                // The children are iterated over a ToList copy because the loop removes from
                // Children. Children without an address are dropped from both the tree and the
                // manager. Children with an empty ElementGuid get the general setting and are
                // registered with the manager.
                if (SelectedDevice?.DeviceType.Mode == EDeviceMode.Drivers)
                {
                    SelectedDevice.Children.ToList().ForEach(item =>
                    {
                        if (!item.Address.HasValue)
                        {
                            SelectedDevice.Children.Remove(item);
                            Manager.RemoveDevices(new List<Device>() { item });
                            return;
                        }

                        if (item.ElementGuid == Guid.Empty)
                        {
                            item.Setting = Manager.GeneralSetting;
                            Manager.AddDevice(item);
                        }
                    });

                    // Nothing is updated if the driver has no children left after this pass.
                    SelectedDevice.Children.FirstOrDefault()?.ChangeAddressString();
                }

                try
                {
                    // A failure here is logged and swallowed, so history is still cleared and
                    // SelectedDevice is still raised.
                    Manager.AddNewDevices(ElementService.Devices);
                }
                catch (Exception e)
                {
                    App.Logger.Error(e.Message);
                }

                ClearHistory();
                RaisePropertyChanged(nameof(SelectedDevice));
            });
        }

        public bool CanAddElementViewCommandExecute()
        {
            // With no selection, or a loop or section selected, adding means a new root device. It
            // is allowed while fewer than 63 root devices exist: 62 allows one more, 63 blocks.
            if (SelectedDevice is null || SelectedDevice.DeviceType.Mode is EDeviceMode.Loop or EDeviceMode.Section)
            {
                return Devices.Count(item => item.DeviceType.IsRootDevice) < 63;
            }

            if (SelectedDevices.Count > 1)
            {
                return false;
            }

            if (!SelectedDevice.DeviceType.HasChildrenDevice || SelectedDevice.DeviceType.MaxChildrenDevice == 0)
            {
                return false;
            }

            if (DeviceTypeHelper.IsFakeDevice(SelectedDevice.Type))
            {
                return false;
            }

            // A device that can hold children but has none yet can always take one.
            if (!SelectedDevice.Children.Any())
            {
                return true;
            }

            // A panel is checked against its own ChildrenDevices. Any other device must fit both
            // its own limit and its parent panel's limit. Only active, addressed children count,
            // and the test is <=, so a limit of 10 with 10 counted children still passes.
            if (SelectedDevice is Panel panel)
            {
                return panel.ChildrenDevices.Count(item => item.Active && item.Address.HasValue) <= SelectedDevice.DeviceType.MaxChildrenDevice;
            }

            return
                SelectedDevice.Children.Count(item => item.Active && item.Address.HasValue) <= SelectedDevice.DeviceType.MaxChildrenDevice &&
                SelectedDevice.ParentPanel.ChildrenDevices.Count(item => item.Active && item.Address.HasValue) <=
                SelectedDevice.ParentPanel.DeviceType.MaxChildrenDevice;
        }

        public override string AddElementToolTip => CanAddElementViewCommandExecute()
            ? ResManager.AddDevice
            : ResManager.NoMoreDevicesCanBeAdded;

        public void OnShowRemoveElementCommandExecuted()
        {
            // Removal proceeds only after the user confirms.
            if (!ElementService.AskConfirmForRemoveElement(ResManager.AreYouSureDeleteDevice))
            {
                return;
            }

            TreeViewService.UpdateData(() =>
            {
                try
                {
                    // The names and serial numbers are logged before removal, and a removal
                    // failure is only logged.
                    App.Logger.Info("Remove devices " + string.Join(", ", SelectedDevices.Select(item => @$"{item.Name} {item.SerialNumber}")));
                    Manager.RemoveDevices(SelectedDevices.ToList());
                }
                catch (Exception e)
                {
                    App.Logger.Error(e.Message);
                }

                // The selection moves to the first remaining device, or to null if none remain.
                // This rebuilds the helper lists through the setter.
                SelectedDevice = Devices.FirstOrDefault();
            });
        }

        public string RemoveString => ResManager.Remove;

        public bool CanRemoveElementViewCommandExecute()
        {
            // Removal is blocked with no selection, for a drivers device directly under another
            // drivers device, and for multi-input module sub-devices, which are switched off by
            // double-click instead.
            return SelectedDevice is not null
                && !(SelectedDevice.DeviceType.Mode == EDeviceMode.Drivers && SelectedDevice.Parent?.DeviceType.Mode == EDeviceMode.Drivers)
                && !DeviceTypeHelper.IsMultiInputModule(SelectedDevice.Type);
        }

        public override string RemoveElementToolTip => ResManager.RemoveDevice;

        public void OnCopyElementCommandExecuted()
        {
            copyPasteDeviceService.OnCopyDevice(SelectedDevices);
        }

        public bool CanCopyElementViewCommandExecute()
        {
            return SelectedDevices.Any();
        }

        public void OnCutElementCommandExecuted()
        {
            copyPasteDeviceService.OnCutDevice(SelectedDevices);
        }

        public bool CanCutElementViewCommandExecute()
        {
            // Cut is refused when any root device is selected. A null SelectedDevices makes the
            // comparison false, so cut is refused then too.
            return SelectedDevices?.Any(item => item.DeviceType.IsRootDevice) == false;
        }

        public void OnCancelCopyingElementCommandExecuted()
        {
            copyPasteDeviceService.OnCancelCopying();
        }

        public bool CanCancelCopyingElementCommandExecute()
        {
            return copyPasteDeviceService.CopyDevices.Any();
        }

        public void OnPasteElementCommandExecuted()
        {
            TreeViewService.UpdateData(() =>
            {
                // The paste and the history reset run inside the same UpdateData call.
                copyPasteDeviceService.OnPasteDevice(SelectedDevice!, copyPasteDeviceService.CopyDevices, Manager);
                ClearHistory();
            });
        }

        public bool CanPasteElementViewCommandExecute()
        {
            if (!copyPasteDeviceService.CopyDevices.Any() || SelectedDevice is null)
            {
                return false;
            }

            // Any root device in the clipboard switches to the root-device limit. Non-cut root
            // devices plus the copied ones must not exceed 64: 60 + 4 passes, 60 + 5 fails.
            int sectionCount = copyPasteDeviceService.CopyDevices.Count(item => item.DeviceType.IsRootDevice);

            if (sectionCount != 0)
            {
                return Devices.Count(item => item.DeviceType.IsRootDevice && !item.IsCut) + sectionCount <= 64;
            }

            // Otherwise, totalDevice accumulates how many devices the paste adds to the target
            // panel, counted per kind of copied device.
            int totalDevice = 0;

            // Each item is mapped to its module container: the parent when the item itself has a
            // module type, otherwise the item. The container's active children are then counted.
            List<Device> cmMultiDevices = copyPasteDeviceService.CopyDevices
                .Where(item => item.Parent is not null && (DeviceTypeHelper.IsMultiInputModule(item.Type)
                                                           || DeviceTypeHelper.IsMultiInputModule(item.Parent.Type))).ToList();

            if (cmMultiDevices.Any())
            {
                totalDevice += cmMultiDevices
                    .Select(item => DeviceTypeHelper.IsMultiInputModule(item.Type) ? item.Parent! : item)
                    .SelectMany(item => item.Children)
                    .Count(item => item.Active);
            }

            // Power supplies contribute their parent's active children, and loops contribute their
            // own.
            List<Device> cmInputModules = copyPasteDeviceService.CopyDevices
                .Where(item => DeviceTypeHelper.IsPowerSupply(item.Type) || item.Type is EDeviceType.Loop or EDeviceType.LoopM20DX).ToList();

            if (cmInputModules.Any())
            {
                totalDevice += cmInputModules
                    .Select(item => item.Type is EDeviceType.Loop or EDeviceType.LoopM20DX ? item : item.Parent)
                    .SelectMany(item => item.Children)
                    .Count(item => item.Active);
            }

            // Detector children count one each when all their parents are also copied. Otherwise
            // they can only go onto a Vesta detector type: the target detector's non-cut children
            // plus the whole clipboard must fit its limit. In that case they add nothing to
            // totalDevice.
            var cmDetectors = copyPasteDeviceService.CopyDevices.Where(item =>
                DeviceTypeHelper.IsVestaDetectorChild(item.Type)).ToList();

            if (cmDetectors.Any())
            {
                if (cmDetectors.Select(item => item.Parent).All(cmDevice => copyPasteDeviceService.CopyDevices.Contains(cmDevice)))
                {
                    totalDevice += cmDetectors.Count;
                }
                else if (DeviceTypeHelper.IsVestaDetector(SelectedDevice.Type))
                {
                    int count = SelectedDevice.Type == EDeviceType.Detector
                        ? SelectedDevice.Children.Count(item => !item.IsCut) +
                          copyPasteDeviceService.CopyDevices.Count
                        : SelectedDevice.Parent.Children.Count(item => !item.IsCut) +
                          copyPasteDeviceService.CopyDevices.Count;

                    if (count > (SelectedDevice.Type == EDeviceType.Detector
                        ? SelectedDevice.DeviceType.MaxChildrenDevice
                        : SelectedDevice.Parent.DeviceType.MaxChildrenDevice))
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }

            // Every other copied device counts as one.
            totalDevice += copyPasteDeviceService.CopyDevices.Count(item =>
                !DeviceTypeHelper.IsMultiInputModule(item.Type) &&
                !DeviceTypeHelper.IsPowerSupply(item.Type) &&
                !DeviceTypeHelper.IsVestaDetectorChild(item.Type));

            // The target panel is the selection's parent panel, or the selection itself when it
            // has none.
            Device panel = SelectedDevice.ParentPanel ?? SelectedDevice;

            // The panel and all its descendants are walked, skipping those of the panel's own
            // type. Active, addressed, non-cut descendants plus totalDevice must not exceed the
            // panel's maximum.
            return EnumerableEx.Return(panel)
                       .Expand(item => item.Children)
                       .Where(item => item.DeviceType != panel.DeviceType && item.Address.HasValue && !item.IsCut)
                       .Count(item => item.Active) + totalDevice
                   <= panel.DeviceType.MaxChildrenDevice;
        }

        public string HideString => IsHidden
            ? ResManager.ShowDevice
            : ResManager.HideDevice;

        /// <summary>
        /// When true, IsNeedDevice filters inactive devices out of the grid.
        /// </summary>
        public bool IsHidden { get; set; }

        public bool CanHideElementViewCommandExecute(object grid) => true;

        public void OnHideElementCommandExecuted(object grid)
        {
            // Refreshing the grid re-applies IsNeedDevice. The raised properties are the labels,
            // image and menu that depend on the flag.
            IsHidden = !IsHidden;

            ((TreeListControl)grid).RefreshData();

            RaisePropertiesChanged(nameof(HideString),
                nameof(HideElementString),
                nameof(HideImagePath),
                nameof(HideElementItem),
                nameof(MenuItems));
        }

        public override bool IsNeedDevice(Device device)
        {
            return !IsHidden || device.Active;
        }

        public void GetVersion()
        {
            configurationService.GetVersion(getVersionViewModel);
        }

        public bool CanGetVersion() => SelectedDevice?.DeviceType.IsRootDevice ?? false;

        private static bool IsNeedLogicalElement(LogicalElement element)
        {
            // Elements tied to a ray, or to a group that is not the general group, are always
            // shown.
            if (element.Ray is not null || element.Group is {} group && !group.IsGeneralGroup)
            {
                return true;
            }

            // Otherwise an element needs an active device with State true that is not a section.
            if (element.Device is null || element.Device.DeviceType.Mode == EDeviceMode.Section
                                       || !element.Device.Active
                                       || !element.Device.State)
            {
                return false;
            }

            if (element.Device.DeviceType.Mode is EDeviceMode.Panel or EDeviceMode.Loop)
            {
                return true;
            }

            // Other devices pass when their parent element is not on a ray and is not a relay or
            // output group device. An element without a parent passes both tests.
            return element.Parent?.Ray is null
                   && element.Parent?.GroupDevice is not (EGroupDevice.Relay or EGroupDevice.Output);
        }

        /// <summary>
        /// Both services are resolved on first access and then cached in their fields.
        /// </summary>
        public IDockLayoutManagerService DockLayoutManagerService => dockLayoutManagerService
                                                                     ?? (dockLayoutManagerService = this.GetService<IDockLayoutManagerService>());
        public IAutoHideGroupService AutoHideGroupService => autoHideGroupService
                                                             ?? (autoHideGroupService = this.GetService<IAutoHideGroupService>());

        public void OnShowSettings()
        {
            // If the auto-hide group sits inside another auto-hide group, that parent is docked.
            // If it sits in a tabbed group, the tabbed group is hidden and the group itself is
            // docked. In any other placement nothing happens.
            switch (AutoHideGroupService.GetAutoHideGroup().Parent)
            {
                case AutoHideGroup autoHideGroup:
                    DockLayoutManagerService.Dock(autoHideGroup);
                    break;
                case TabbedGroup layoutGroup:
                    DockLayoutManagerService.Hide(layoutGroup);
                    DockLayoutManagerService.Dock(AutoHideGroupService.GetAutoHideGroup());
                    break;
            }
        }

        /// <summary>
        /// Settings are unavailable with no selection, for fake devices, and for plain detectors.
        /// </summary>
        public bool CanShowSettings() => SelectedDevice is not null && !DeviceTypeHelper.IsFakeDevice(SelectedDevice.Type) &&
                                         SelectedDevice.Type is not EDeviceType.Detector;

        public void GetDeviceTypeReport()
        {
            deviceService.GetDeviceTypeReport();
        }
    }
}
