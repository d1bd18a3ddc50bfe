/*
 * A view model for editing tactics, which are sets of logical elements arranged in typed
 * containers. Selecting a tactic, a device or a tactic element clears the other selections. A
 * tactic's type picks one of two reusable container sets. `Groups` lists the parent panel's groups
 * that the tactic does not yet use. Drag and drop runs in three steps: `OnDrag` filters candidates
 * into `DragElements`, `IsElementDrop` checks each target container, and `OnDropElement` adds a
 * `TacticElement` through the manager before refreshing. The grid layout is kept in application
 * settings, restored on load and saved on close.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using TallaRen.Vesta.Common;
using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Configurator.Models;
using TallaRen.Vesta.Configurator.Properties;
using TallaRen.Vesta.Configurator.Services;
using TallaRen.Vesta.Configurator.Services.Interfaces;
using TallaRen.Vesta.Configurator.ViewModels.Base;
using TallaRen.Vesta.Configurator.Views.UserControls;
using TallaRen.Vesta.Vesta.DB;
using TallaRen.Vesta.Vesta.DB.Entities;
using TallaRen.Vesta.Vesta.DB.Entities.Base;
using TallaRen.Vesta.Vesta.DB.Entities.Devices;
using Panel = TallaRen.Vesta.Vesta.DB.Entities.Devices.Panel;
using DevExpress.Mvvm;
using DevExpress.Mvvm.POCO;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;

namespace TallaRen.Vesta.Configurator.ViewModels.UserControls
        {
        public sealed class TacticsUserControlViewModel : TacticViewModel
        {
        /// <summary>
        /// Both container sets are built once in the constructor and swapped in by tactic type. The
        /// firefighter set passes an empty third caption where the technological set passes the
        /// stop-signal text.
        /// </summary>
        private readonly TacticContainers firefighterContainer;
        private readonly TacticContainers technologicalContainer;
        private Device selectedDevice;
        private TacticElement selectedElementTactic;
        private Tactic selectedTactic;

        public TacticsUserControlViewModel(IElementService elementService, IRepositoryManager manager)
            : base(elementService, manager)
            {
            Groups = new ObservableCollection<Group>();
            firefighterContainer = new TacticContainers(ResManager.RayStartSignal, ResManager.LocalActivateGroup, "");
            technologicalContainer = new TacticContainers(ResManager.LocalZoneStartSignal, ResManager.TechnologicalZone, ResManager.LocalZoneStopSignal);
            }

        public override Tactic SelectedTactic
            {
            get => selectedTactic;
            set
                {
                // An unchanged value returns before anything is rebuilt.
                if (!SetProperty(ref selectedTactic, value))
                    {
                    return;
                    }

                // A null tactic empties the containers and the name, and shows the generic element
                // caption.
                if (SelectedTactic == null)
                    {
                    TacticContainers = null;
                    TacticName = string.Empty;
                    ElementName = ResManager.Element;
                    return;
                    }

                ElementName = SelectedTactic.Name;
                // Setting these to null does not cascade, because the device and tactic-element
                // setters return at once on null.
                SelectedDevice = null;
                SelectedLogicalElement = null;
                SelectedElementTactic = null;
                SelectedTacticContainer = null;
                SelectedLogicalElements.Clear();
                TacticName = SelectedTactic?.Name ?? string.Empty;
                // Any type other than `Firefighter` gets the technological container set.
                TacticContainers = SelectedTactic?.Type == ETacticType.Firefighter ? firefighterContainer : technologicalContainer;
                // Groups are rebuilt before the containers are refreshed, so both reflect the
                // newly selected tactic.
                BuildGroupCollection();
                RefreshTacticContainers();
                }
            }

        public Device SelectedDevice
            {
            get => selectedDevice;
            set
                {
                // Returning on null lets other setters clear the device without clearing their own
                // selections in turn.
                if (!SetProperty(ref selectedDevice, value) || SelectedDevice == null)
                    {
                    return;
                    }

                ElementName = SelectedDevice.Name;
                SelectedLogicalElement = null;
                // Clearing the tactic runs its null branch, which empties `TacticContainers` and
                // `TacticName`.
                SelectedTactic = null;
                SelectedTacticContainer = null;
                SelectedLogicalElements.Clear();
                SelectedElementTactic = null;
                }
            }

        public override TacticElement SelectedElementTactic
            {
            get => selectedElementTactic;
            set
                {
                // Only a non-null tactic element clears the device and container selection.
                // `SelectedTactic` and `SelectedLogicalElement` are left as they are.
                if (!base.SetProperty(ref selectedElementTactic, value) || SelectedElementTactic == null)
                    {
                    return;
                    }

                SelectedDevice = null;
                SelectedTacticContainer = null;
                SelectedLogicalElements.Clear();
                }
            }

        /// <summary>
        /// Panels are exposed as a `Device` collection so the device tree can bind to the manager's
        /// panel list.
        /// </summary>
        public ObservableCollection<Device> Devices => Manager.Panels;
        public ObservableCollection<Group> Groups { get; set; }

        /// <summary>
        /// A recursive filter for the logical element tree. Ancestors are checked first, so
        /// rejecting any ancestor hides the whole subtree. The rules are then tried in order, and
        /// the first match decides.
        /// </summary>
        public override bool IsNeedLogicalElement(LogicalElement element)
            {
            // Если родительский элемент был добавлен, элемент добавить нельзя
            if (element.Parent != null && !IsNeedLogicalElement(element.Parent))
                {
                return false;
                }

            // Луч можно добавить всегда
            if (element.Ray != null)
                {
                return true;
                }

            // Панель показывается корнем, в котором лежат её зоны
            if (element.Device?.DeviceType.Mode == EDeviceMode.Panel)
                {
                return true;
                }

            // Проверка является ли элемент групповой задачи
            if ((element.GroupDevice == EGroupDevice.Entry 
                 || element.GroupDevice == EGroupDevice.Exit)
                && element.Parent?.Group is { IsGeneralGroup: false })
                {
                // Если родительский элемент групповой - элемент является выходной зоной и может быть включен в задачу 
                return true;
                }

            // Если является выходной зоной - элемент является выходной зоной и может быть включен в задачу
            if (element.Group is { IsGeneralGroup: false })
                {
                return true;
                }

            // Извещатель добавить можно, если его режим "Лазер"
            if (element.Device == null)
                {
                return false;
                }

            // Если тип устройства Лазерный - добавить можно
            if (element.Device.DeviceType.Mode == EDeviceMode.Laser)
                {
                return true;
                }

            // Если родительский элемент - луч, элемент можно добавить
            bool result = element.Parent?.Ray != null;

            // Если родительский элемент - входная зона или выходная, элемент можно добавить
            if (!result && element.Parent?.GroupDevice == EGroupDevice.Entry
                || element.Parent?.GroupDevice == EGroupDevice.Exit)
                {
                result = true;
                }

            if (result)
                {
                return true;
                }

            // Если ошибка - предупреждение или критическая, элемент можно добавить
            return element.Errors["Name"].ErrorType == ErrorType.Warning ||
                     element.Errors["Name"].ErrorType == ErrorType.Critical;
            }
        /// <summary>
        /// Rebuilds the containers and groups, then the light element and the base collections.
        /// </summary>
        public override void RefreshCollection()
            {
            RefreshTacticContainers();
            BuildGroupCollection();
            // Picks the first lit entity that is a `LogicalElement` in `LogicalElements`. If none
            // matches, `FirstOrDefault` gives null, and the cast leaves `LightLogicalElement`
            // null.
            LightLogicalElement = (LogicalElement)(TallaRen.Vesta.Vesta.DB.Entities.Base.Entity.GetLightElements().FirstOrDefault(item => item is LogicalElement element && LogicalElements.Contains(element)));
            base.RefreshCollection();
            }

        public override void OnShowAddElementCommandExecuted()
            {
            // A device that is not a `Panel` reaches the service as null. When the service reports
            // false, nothing is added.
            if (!ElementService.AddTacticElement(SelectedDevice as Panel, false))
                {
                return;
                }

            // The tactic the service just built is stored through the manager, and undo history is
            // then cleared.
            Manager.AddTactic(ElementService.Tactic);
            base.ClearHistory();
            }

        public override bool CanAddElementViewCommandExecute()
            {
            // A tactic can be added only once a device is selected, because its panel becomes the
            // service's argument.
            return SelectedDevice != null;
            }

        public override void OnShowRemoveElementCommandExecuted()
            {
            // Declining the confirmation leaves everything unchanged.
            if (!ElementService.AskConfirmForRemoveElement(ResManager.AreYouSureDeleteTactic))
                {
                return;
                }

            try
                {
                // `ToList` passes a separate list, so `SelectedTactics` can be cleared afterwards
                // without affecting the removal.
                Manager.RemoveTactics(SelectedTactics.ToList());
                SelectedTactic = null;
                SelectedTactics.Clear();
                }
            catch (Exception e)
                {
                // Only the message is logged. If removal throws, the selection stays unchanged.
                App.Logger.Error(e.Message);
                }
            }

        public override void OnWindowLoaded()
            {
            // A null or empty setting leaves the grid's default layout in place.
            if (!string.IsNullOrEmpty(Settings.Default.TacticGridLayout))
                {
                LayoutSerializationService.Deserialize(Settings.Default.TacticGridLayout);
                }
            }

        public override void OnWindowClosing()
            {            
            // The current layout is written into settings before `SaveLayout` runs.
            Settings.Default.TacticGridLayout = LayoutSerializationService.Serialize();
            SaveLayout();
            }

        public override System.Lazy<UserControl> RestoreSettingsControl()
            {
            // Clearing the stored layout means a later `OnWindowLoaded` skips deserialization. The
            // fresh view shares this view model as its `DataContext`.
            Settings.Default.TacticGridLayout = null;
            var view = new TacticsUserControl();
            view.DataContext = this;
            return new Lazy<UserControl>(view);
            }

        protected override void SelectedLogicalElementsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
            {
            // Остальной выбор сбрасывается только при добавлении элементов в выборку
            if (e.Action != NotifyCollectionChangedAction.Add)
                {
                return;
                }

            // These setters ignore null, so clearing them here does not touch each other or
            // `SelectedLogicalElements`.
            SelectedDevice = null;
            SelectedElementTactic = null;
            SelectedTacticContainer = null;
            }

        /// <summary>
        /// Groups becomes the parent panel's groups minus those already used by the tactic's
        /// elements. For example, panel groups A, B and C with a tactic element on B leave A and C.
        /// With no tactic selected, the list stays empty.
        /// </summary>
        private void BuildGroupCollection()
            {
            Groups.Clear();
            selectedTactic?.ParentPanel.Groups.ForEach(Groups.Add);
            selectedTactic?.TacticElements.Where(item => item.LogicalElement.Group != null)
                      .ForEach(item => { Groups.Remove(item.LogicalElement.Group); });
            }
        /// <summary>
        /// Decides which dragged items enter `DragElements`. Items that are not logical elements
        /// are ignored.
        /// </summary>
        protected override void OnDrag(object item)
            {
            if (item is not LogicalElement element)
                {
                return;
                }
            // Firefighter tactics take any group. They take a ray only when it sits under a panel,
            // not under another ray, and none of that panel's tactics already references its
            // `ElementGuid`.
            if ((selectedTactic?.Type == ETacticType.Firefighter))
                    {
                    //Локальная задача, элемент может быть группой
                    if (element.Group != null)
                        {
                        DragElements.Add(element);
                        return;
                        }
                    //Элемент может быть лучем, если он не принадлежит уже созданной задаче
                    if (element.Ray != null && element.Parent?.Ray == null && element.Parent?.Device is Panel {Tactics: { } tactics} && tactics.All(it => it.TacticElements.All(i => i.LogicalElement?.ElementGuid != element.ElementGuid)))
                        {
                        DragElements.Add(element);
                        return;
                        }
                    }
                else
                    {
                if (element.Ray != null)
                        {
                        DragElements.Add(element);
                        }
                    if (element.Group == null)
                        {
                        return;
                        }

                    if (element.Group.Type == EZoneExitType.Common &&         
                        element.Parent?.Device is Panel { Tactics: { } tactics} && tactics.All(it => it.TacticElements.All(i => i.LogicalElement?.ElementGuid != element.ElementGuid)))
                        {
                        DragElements.Add(element);
                        }
                    else
                        {
                        DragElements.Add(element);
                        }
                    }
            }

        protected override void OnDropElement(LogicalElement dragElement, TacticContainer container)
            {
            //Если перетаскивается группа, необходимо удалить все зоны выхода привязанные к ней
            //а также необходимо пересобрать список Groups и перерисовать контейнеры тактик
            if (dragElement.Group != null)
                {
                SelectedTactic.TacticElements
                    .Where(item => item.Type == ETypeTacticElement.OutputZone
                                   && (item.LogicalElement.Group.ParentAdditionalGroups.Contains(dragElement.Group)
                                       || item.LogicalElement.Group.ParentReservGroups.Contains(dragElement.Group)))
                                       .ForEach(item =>
                    {
                    Manager.RemoveTacticElement(item);
                    });
                Manager.AddTacticElement(new TacticElement
                    {
                    Type = container.Type,
                    LogicalElement = dragElement,
                    Tactic = SelectedTactic
                    });
                RefreshTacticContainers();
                BuildGroupCollection();
                return;
                }
            // A dropped ray is added to the target container's type. Groups are unaffected, so
            // only the containers refresh. Elements with neither a group nor a ray are ignored.
            if (dragElement.Ray != null)
                {
                Manager.AddTacticElement(new TacticElement
                    {
                    Type = container.Type,
                    LogicalElement = dragElement,
                    Tactic = SelectedTactic
                    });
                RefreshTacticContainers();
                }
            }

        /// <summary>
        /// Validates a drop before `OnDropElement` runs. The duplicate check by `ElementGuid` comes
        /// before the null-container check. Any exception is logged and treated as a refusal.
        /// </summary>
        public override bool IsElementDrop(LogicalElement element, TacticContainer container)
            {
            //Если добавляемый элемент уже содержится в задаче, добавление невозможно
            if (SelectedTactic.TacticElements.ToList().Find(item => item.LogicalElement.ElementGuid == element.ElementGuid) != null)
                {
                return false;
                }
            //Если контейнер не выбран - добавить нельяз
            if (container == null)
                {
                return false;
                }
            try
                {
                switch (SelectedTactic.Type)
                    {
                    //Локальная задача - элементы, приналежащие только текущей панели 
                    case ETacticType.Firefighter:
                        //Если добавляем луч
                        if (element.Ray != null && container.Type == ETypeTacticElement.StartSignal)
                            {
                            // A ray goes only into the start-signal container, and only when its
                            // panel address matches the tactic's parent panel.
                            return (element.Ray.ParentPanel.Address == SelectedTactic.ParentPanel.Address);
                            }

                        //Если добавляем группу
                        if (element.Group == null
                            || container.Type != ETypeTacticElement.OutputZone
                            || (element.Group.ParentPanel.Address != SelectedTactic.ParentPanel.Address))
                            {
                            return false;
                            }
                        //Если достигнуто максимальное количество выходных зон, добавить нельзя
                        if (SelectedTactic.TacticElements.Count(item => item.Type == ETypeTacticElement.OutputZone) == Tactic.MaxCountOutputZone)
                            {
                            return false;
                            }

                        //Если группа уже содержится в задаче добавить нельзя
                        //или если группа ссылается на другие группы, которые уже содержатся в задаче - добавить нельзя
                        return !SelectedTactic.TacticElements
                            .Where(item => item.Type == ETypeTacticElement.OutputZone
                                   )
                            .Select(item => item.LogicalElement.Group)
                            .Any(item => item.ReservGroups.Contains(element.Group) || item.AdditionalGroups.Contains(element.Group));


                    //Технологическая задача - группы могут принадлежать любой панели, не только родительской
                    case ETacticType.Technological:
                        //Если луч - можно добавить только в стартовую зону
                        if (element.Ray != null && container.Type != ETypeTacticElement.OutputZone)
                            {
                            return container.Collections.Count < Tactic.MaxCountOutputZone;
                            }
                        if (element.Group == null)
                            {
                            return false;
                            }

                        // A common group not yet used as an output zone of any technological
                        // tactic must belong to the tactic's own panel.
                        if (element.Group.Type == EZoneExitType.Common &&
                            container.Type == ETypeTacticElement.OutputZone)
                            {
                            //Если группа ещё не входит в технологическую задачу, она должна принадлежать той же панели
                            if (!element.TacticElements.Any(i => i.Tactic?.Type == ETacticType.Technological && i.Type == ETypeTacticElement.OutputZone))
                                {
                                return (element.Group.ParentPanel.Address == SelectedTactic.ParentPanel.Address);
                                }
                            }

                        // Any other group fits only a non-output container below the count limit.
                        // An output-zone drop that reaches this point is refused.
                        return container.Type != ETypeTacticElement.OutputZone
                            ? container.Collections.Count < Tactic.MaxCountOutputZone
                            : false;
                    default:
                        return false;
                    }
                }
            catch (Exception e)
                {
                App.Logger.Error(e);
                return false;
                }
            }
        /// <summary>
        /// Each read creates a new command that wraps the additional-groups handler.
        /// </summary>
        [NotNull]public ICommand GridAdditionalSelectionChangedCommand     => new DelegateCommand<GridSelectionChangedEventArgs>(OnSelectionChangedAdditionalGroups);
        private void OnSelectionChangedAdditionalGroups([NotNull] GridSelectionChangedEventArgs e)
            {
            // Only additions are forwarded, and only while a selected tactic element has a logical
            // element. That element is passed on to the shared selection handler.
            if (e.Action == CollectionChangeAction.Add && SelectedElementTactic?.LogicalElement != null)
                {
                GridSelectionChanged.OnSelectionChangedAdditionalGroups(e, SelectedElementTactic.LogicalElement);
                }
            }


        /// <summary>
        /// Each read creates a new command for the reserve-groups grid, forwarding under the same
        /// conditions as the additional-groups handler.
        /// </summary>
        [NotNull]public ICommand GridReservSelectionChangedCommand     => new DelegateCommand<GridSelectionChangedEventArgs>(OnSelectionChangedReservGroups);
        private void OnSelectionChangedReservGroups([NotNull] GridSelectionChangedEventArgs e)
            {
            if (e.Action == CollectionChangeAction.Add && SelectedElementTactic?.LogicalElement != null)
                {
                GridSelectionChanged.OnSelectionChangedReservGroups(e, SelectedElementTactic.LogicalElement);
                }
            }
     }
}
