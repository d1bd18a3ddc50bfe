/*
 * Backs a tree grid of rays (zones, partitions and global partitions) and the devices and logical
 * elements placed in them, on top of the shared zone view-model logic. The filter overrides decide
 * which devices and logical elements appear in the tree. BuildCollection rebuilds the fire,
 * attention and failure output lists offered for the selected ray. The command handlers add and
 * remove rays and partitions through the element service and repository manager, and copy and
 * paste ray settings. The drag overrides choose what may be dragged, and the layout methods store
 * the grid layout in application settings.
 */
using TallaRen.Vesta.Common;
using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Common.Interfaces.Commands;
using TallaRen.Vesta.Configurator.Annotations;
using TallaRen.Vesta.Configurator.Properties;
using TallaRen.Vesta.Configurator.Services;
using TallaRen.Vesta.Configurator.Services.Interfaces;
using TallaRen.Vesta.Configurator.ViewModels.Base;
using TallaRen.Vesta.Configurator.Views.UserControls;
using TallaRen.Vesta.Vesta.DB;
using TallaRen.Vesta.Vesta.DB.Entities;
using TallaRen.Vesta.Vesta.DB.Entities.Base;
using TallaRen.Vesta.Vesta.DB.Entities.Devices;
using TallaRen.Vesta.Vesta.DB.EntitiesHelper;
using DevExpress.Mvvm;
using DevExpress.Xpf.Grid.TreeList;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;

namespace TallaRen.Vesta.Configurator.ViewModels.UserControls
{
    public sealed class RayGridTreeUserControlViewModel : ZonesViewModel, IAddGroupElement,
                                                          ICopyPasteSettingsElement<Ray>
    {
        /// <summary>
        /// The drag-and-drop service is built once here from the same repository manager and is
        /// exposed through the overridden property below.
        /// </summary>
        public RayGridTreeUserControlViewModel(IElementService elementService, IRepositoryManager manager) : base(elementService, manager)
        {
            ZoneDragAndDropService = new RayDragAndDropService(manager);
        }

        protected override IZoneDragAndDropService ZoneDragAndDropService { get; }

        /// <summary>
        /// The checks run in order, and the first rejection wins: inactive devices, Delay and
        /// DoubleDelay modes, then children of the three listed parent types. Only after these does
        /// the pass test further down apply.
        /// </summary>
        public override bool IsNeedDevice(Device device)
        {
            if (!device.Active)
                return false;

            if (device.DeviceType.Mode
                is EDeviceMode.Delay
                or EDeviceMode.DoubleDelay)
                return false;

            // A device with no parent gives null here, which matches none of the listed types, so
            // it goes on to the next check.
            if (device.Parent?.Type is EDeviceType.GasDetectsFire1
                or EDeviceType.ControlFire1
                or EDeviceType.PowerFire1)
                return false;

            // A device passes on its own only when it is a non-standalone fire (firefighter) or
            // disconnected entry, is a panel or in Group mode, or has an active child entry of that
            // kind; any other device depends solely on IsDragDeviceAndChildren.
            if (!((device.DeviceType.Mode != EDeviceMode.Standalone
                   && device is EntryDevice { TypeEntry: ETypeEntry.Firefighter } or EntryDevice { TypeSignal: EEntryTypeSignal.Disconnected })
                  || device.DeviceType.Mode is EDeviceMode.Panel or EDeviceMode.Group
                  || device.Children.Any(it => it.Active
                                               && it is EntryDevice { TypeEntry: ETypeEntry.Firefighter } or EntryDevice { TypeSignal: EEntryTypeSignal.Disconnected })))
                return device.Type.IsDragDeviceAndChildren();

            return true;
        }

        public override bool IsNeedLogicalElement(LogicalElement logicalElement)
        {
            // A logical element tied to a device follows its mode: a panel is always shown, Delay
            // and Regional never, other modes only when the parent has a ray.
            if (logicalElement.Device != null)
                return logicalElement.Device.DeviceType.Mode switch
                {
                    EDeviceMode.Panel => true,
                    EDeviceMode.Delay or EDeviceMode.Regional => false,
                    _ => logicalElement.Parent?.Ray != null,
                };

            // A logical element with no device is shown only when it carries its own ray.
            return logicalElement.Ray != null;
        }

        /// <summary>
        /// The three lists are cleared before the early return, so outputs from a previously
        /// selected ray never remain when the new selection lists nothing.
        /// </summary>
        protected override void BuildCollection()
        {
            FireDevices.Clear();
            AttentionDevices.Clear();
            DefectDevices.Clear();

            // Nothing is listed when no ray is selected, for global partitions, or for a partition
            // with more than 4 children, because no output could take that many under the limit of
            // 4.
            if (SelectedLogicalElement?.Ray == null
                || (SelectedLogicalElement.Ray.ERayType == ERayType.Partition && SelectedLogicalElement.Children.Count > 4)
                || SelectedLogicalElement.Ray.ERayType == ERayType.GlobalPartition)
                return;


            // Each call fills one list with outputs of a single signal kind, so an output appears
            // only in the list matching its signal.
            UpdateExitCollection(FireDevices,
                                 new List<EExitTypeSignal>
                                 {
                                     EExitTypeSignal.OnFire
                                 });

            UpdateExitCollection(AttentionDevices,
                                 new List<EExitTypeSignal>
                                 {
                                     EExitTypeSignal.OnAttention
                                 });

            UpdateExitCollection(DefectDevices,
                                 new List<EExitTypeSignal>
                                 {
                                     EExitTypeSignal.OnFailure
                                 });
        }

        /// <summary>
        /// Candidates are addressed outputs of the ray's parent panel whose signal is in
        /// needSignal. If the ray has no parent panel or nothing matches, the method returns before
        /// the second step, so the ray's own linked outputs are not added either.
        /// </summary>
        private void UpdateExitCollection(ObservableCollection<Device> collection, ICollection<EExitTypeSignal> needSignal)
        {
            var list = SelectedLogicalElement.Ray.ParentPanel?.ChildrenDevices.Where(item => item.Address.HasValue
                                                                                             && item is ExitDevice exitDevice
                                                                                             && needSignal.Contains(exitDevice.Signal)).ToList();

            if (list == null || !list.Any())
                return;

            list.ForEach(item =>
            {
                // Outputs already used: their places in protection zones plus zones, added to
                // every child of partitions this output serves. An output takes at most 4 in
                // total.
                var countLogicalElement1 = item.LogicalElements.Count(e => e.Parent?.GroupDevice
                                                                           is EGroupDevice.Exit)
                                           + item.ExitsRays.Count(it => it.ERayType == ERayType.Zone);

                // Each partition this output serves counts once per child, not once per partition.
                // For example, an output serving one zone and a partition with 2 children gives 1
                // + 2 = 3. A zone ray may still take it because 3 < 4, but a partition with 2
                // children may not, because 4 - 1 - 2 = 1.
                var countLogicalElement2 = item.ExitsRays.Where(it => it.ERayType == ERayType.Partition)
                                               .Select(it => it.LogicalElement)
                                               .SelectMany(it => it.Children)
                                               .Count();

                if (SelectedLogicalElement.Ray.ERayType == ERayType.Partition)
                {
                    // A partition needs room for all its children at once, e.g. 1 used slot and 3
                    // children fits since 4 - 1 - 0 >= 3.
                    if (4 - countLogicalElement1 - countLogicalElement2 >= SelectedLogicalElement.Children.Count)
                        collection.Add(item);
                }
                else if (countLogicalElement1 + countLogicalElement2 < 4)
                    collection.Add(item);
            });

            // Outputs already linked to the selected ray are added even when their count is full,
            // so current assignments stay visible in the list.
            SelectedLogicalElement.Ray.ExitsDevices.ForEach(item =>
            {
                if (item is not ExitDevice exitDevice || !needSignal.Contains(exitDevice.Signal))
                    return;

                // Matching is by ElementGuid, so an output admitted in the first step is not
                // listed twice.
                if (collection.ToList().Find(it => it.ElementGuid == item.ElementGuid) == null)
                    collection.Add(item);
            });
        }

        /// <summary>
        /// An empty or missing saved layout leaves the grid in its default layout.
        /// </summary>
        public override void OnWindowLoaded()
        {
            if (!string.IsNullOrEmpty(Settings.Default.RayGridLayout))
                LayoutSerializationService.Deserialize(Settings.Default.RayGridLayout);
        }

        /// <summary>
        /// The layout is written into the setting before the base class runs its own save step.
        /// </summary>
        public override void SaveLayout()
        {
            Settings.Default.RayGridLayout = LayoutSerializationService.Serialize();
            base.SaveLayout();
        }

        /// <summary>
        /// Clearing the saved layout means the next load finds no layout to deserialize. The
        /// returned control is new and bound to this same view model.
        /// </summary>
        [NotNull]
        public override Lazy<UserControl> RestoreSettingsControl()
        {
            Settings.Default.RayGridLayout = null;
            return new Lazy<UserControl>(new RayGridTreeUserControl { DataContext = this });
        }

        /// <summary>
        /// ElementService.AddRayElement decides whether anything is added; if it returns false, the
        /// repository is left untouched. On failure, only the exception message is logged and
        /// nothing is rethrown.
        /// </summary>
        public override void OnShowAddElementCommandExecuted()
        {
            if (!ElementService.AddRayElement(SelectedLogicalElement))
                return;

            ZoneTreeListView.UpdateData(() =>
            {
                try
                {
                    // The repository receives the rays and logical elements that the element
                    // service collected during AddRayElement.
                    Manager.AddRays(ElementService.Rays, ElementService.LogicalElements);
                    SelectedLogicalElement.ValidateName();
                    ClearHistory();
                }
                catch (Exception ex)
                {
                    App.Logger.Error(ex.Message);
                }
            });
        }

        /// <summary>
        /// The confirmation text depends on whether the primary selection carries a device. The
        /// removal itself acts on every selected element that passes the removal check, and the
        /// others are skipped silently.
        /// </summary>
        public override void OnShowRemoveElementCommandExecuted()
        {
            if (!ElementService.AskConfirmForRemoveElement(SelectedLogicalElement.Device != null
                                                               ? ResManager.AreYouSureDeleteDevice
                                                               : ResManager.AreYouSureDeleteZone))
                return;

            ZoneTreeListView.UpdateData(() =>
            {
                try
                {
                    Manager.RemoveRays(SelectedLogicalElements.Where(CanRemoveElementCommandExecute).ToList());
                }
                catch (Exception ex)
                {
                    App.Logger.Error(ex.Message);
                }
            });

            // UpdatePartition runs outside the try block, after the update, even when the removal
            // threw. It is invoked without a null check, so it must be assigned before this
            // command runs.
            UpdatePartition();
        }

        /// <summary>
        /// This check looks only at the primary selection, while removal filters each selected
        /// element separately.
        /// </summary>
        public override bool CanRemoveElementViewCommandExecute()
        {
            return CanRemoveElementCommandExecute(SelectedLogicalElement);
        }

        private static bool CanRemoveElementCommandExecute(LogicalElement logicalElement)
        {
            // Top-level elements can be removed only when they are global partitions; any nested
            // element can be removed.
            if (logicalElement?.Parent == null)
            {
                // A null element yields null here, which is not GlobalPartition, so the result is
                // false.
                return logicalElement?.Ray?.ERayType == ERayType.GlobalPartition;
            }

            return true;
        }

        /// <summary>
        /// Unlike adding a ray, this path does not go through ZoneTreeListView.UpdateData.
        /// UpdatePartition is called before the name is validated, and a failure is logged by
        /// message only.
        /// </summary>
        public void OnShowAddGroupElementCommandExecuted()
        {
            if (!ElementService.AddPartition(SelectedLogicalElement))
                return;

            try
            {
                Manager.AddRays(ElementService.Rays, ElementService.LogicalElements);
                UpdatePartition();
                SelectedLogicalElement.ValidateName();
                ClearHistory();
            }
            catch (Exception ex)
            {
                App.Logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// This callback is set by the owner and is invoked after partitions are added or removed.
        /// </summary>
        public Action UpdatePartition { get; set; }

        public bool CanAddGroupElementCommandExecute()
        {
            // Partitions can be added only under a panel.
            return SelectedLogicalElement?.Device?.DeviceType.Mode == EDeviceMode.Panel;
        }

        /// <summary>
        /// This is the label of the group element offered by the add-group command.
        /// </summary>
        public string Description => ResManager.Partition;

        protected override void OnDrag(object item)
        {
            if (item is not Device device)
                return;

            // Detectors, Section devices other than VestaControl, and those dragged with
            // their children may be dragged while their logical element count is below the
            // maximum.
            if (device.DeviceType.Mode == EDeviceMode.Detector
                || (device.DeviceType.Mode == EDeviceMode.Section && device.Type != EDeviceType.VestaControl)
                || device.Type.IsDragDeviceAndChildren())
            {
                if (device.LogicalElements.Count < device.MaxLogicalElement)
                    DragElements.Add(device);
            }

            // A fake device that is not dragged with its children qualifies when at least one
            // child still has room for another logical element.
            if (device.Type.IsFakeDevice() && !device.Type.IsDragDeviceAndChildren())
            {
                if (device.Children.Any(it => it.LogicalElements.Count < it.MaxLogicalElement))
                    DragElements.Add(device);
            }
        }

        protected override void OnDragElement(object item)
        {
            if (item is not LogicalElement logicalElement)
                return;

            // Only nested elements that carry a device or a zone can be dragged; top-level
            // ones stay put.
            if (logicalElement.Parent != null && (logicalElement.Device is not null || logicalElement.Ray is { ERayType: ERayType.Zone }))
                DragElements.Add(logicalElement);
        }

        /// <summary>
        /// Nothing is copied at this point. Paste later calls CopySetting with this ray on each
        /// target. The copy check guards against a null selection.
        /// </summary>
        public void OnCopySettingsElementCommandExecuted()
        {
            CopyElement = SelectedLogicalElement.Ray;
        }

        public bool CanCopySettingsElementViewCommandExecute()
        {
            // Partitions and global partitions, and zones nested under them, have no settings to
            // copy.
            return SelectedLogicalElement?.Ray is
                {
                    ERayType:
                        not (ERayType.Partition or
                             ERayType.GlobalPartition)
                }
                   && SelectedLogicalElement.Parent?.Ray?.ERayType
                       is not (ERayType.Partition
                       or ERayType.GlobalPartition);
        }

        /// <summary>
        /// Each selected element is checked on its own, and those that fail are skipped silently.
        /// </summary>
        public void OnPasteSettingsElementCommandExecuted()
        {
            SelectedLogicalElements
                .Where(CanPasteSettingsElementCommandExecute)
                .ForEach(item =>
                {
                    item.Ray.CopySetting(CopyElement);
                });
        }

        /// <summary>
        /// Pasting needs a copied ray, and the target must be a ray that is not a partition of
        /// either kind. Only a Partition parent blocks pasting, so a zone under a global partition
        /// passes this check even though the copy check rejects it.
        /// </summary>
        private bool CanPasteSettingsElementCommandExecute(LogicalElement logicalElement)
        {
            if (CopyElement != null
                && logicalElement is
                {
                    Ray:
                    {
                        ERayType: not (ERayType.Partition or ERayType.GlobalPartition)
                    }
                }
                && logicalElement.Parent?.Ray?.ERayType is not ERayType.Partition)
            {
                return true;
            }

            return false;
        }

        public bool CanPasteSettingsElementCommandExecute()
        {
            return CanPasteSettingsElementCommandExecute(SelectedLogicalElement);
        }

        public Ray CopyElement { get; set; }

        /// <summary>
        /// Each read of this property creates a new command instance wrapping OnEditValueChanging.
        /// </summary>
        [NotNull]
        public ICommand TreeListCellValueChangedCommand => new DelegateCommand<TreeListCellValueChangedEventArgs>(OnEditValueChanging);

        private void OnEditValueChanging(TreeListCellValueChangedEventArgs e)
        {
            // Every edit is recorded first, before the device and old-value checks, so edits on
            // rows that are not devices and edits from a null value are still recorded.
            RecordEdit(e.Row, e.Column.FieldName, e.OldValue, e.Value);
            if (e.Row is not Device device || e.OldValue == null)
                return;

            // Only entry-signal edits on devices are forwarded, together with the repository
            // manager, for the follow-up update.
            if (e.Value is EEntryTypeSignal)
                EditCellValueChanging.OnUpdateEntrySignal(e.OldValue, e.Value, device, Manager);

            // Raising the change for SelectedLogicalElement makes bindings on the selected element
            // re-read it after the edit.
            RaisePropertiesChanged(nameof(SelectedLogicalElement));
        }
    }
}
