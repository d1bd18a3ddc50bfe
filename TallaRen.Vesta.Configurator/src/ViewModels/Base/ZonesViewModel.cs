using System.Collections;
using System.Collections.ObjectModel;
using System.Windows.Input;
using TallaRen.Vesta.Common;
using TallaRen.Vesta.Common.Interfaces;
using TallaRen.Vesta.Common.Interfaces.Commands;
using TallaRen.Vesta.Configurator.Models;
using TallaRen.Vesta.Configurator.Services.Interfaces;
using TallaRen.Vesta.Monitoring.Service.Interfaces;
using TallaRen.Vesta.Vesta.DB;
using TallaRen.Vesta.Vesta.DB.Entities;
using TallaRen.Vesta.Vesta.DB.Entities.Base;
using TallaRen.Vesta.Vesta.DB.Entities.Devices;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Xpf;

namespace TallaRen.Vesta.Configurator.ViewModels.Base;

/// <summary>
/// Shared logic of the zone sections (fire zones and protection zones): the zone tree beside the
/// device tree, adding and removing zones, dragging devices and elements into zones, and the
/// output lists of the selected zone.
/// </summary>
public abstract class ZonesViewModel : ElementNavBarViewModel, IAddElement, IRemoveElement, ICanLightElement, ILightElement,
    ISearch, IChangeStateNode
{
    #region Fields

    protected readonly IElementService ElementService;
    protected readonly IRepositoryManager Manager;

    private LogicalElement selectedLogicalElement;
    private LogicalElement lightLogicalElement;

    #endregion

    protected ZonesViewModel(IElementService elementService, IRepositoryManager manager)
    {
        ElementService = elementService;
        Manager = manager;
        ElementName = ResManager.Element;
        SelectedLogicalElements = new ObservableCollection<LogicalElement>();
        DragElements = new List<Entity>();
        FireDevices = new ObservableCollection<Device>();
        AttentionDevices = new ObservableCollection<Device>();
        DefectDevices = new ObservableCollection<Device>();
        Groups = new ObservableCollection<Group>();
    }

    #region Properties

    /// <summary>
    /// Drop rules and tooltips of the section's zone kind.
    /// </summary>
    protected abstract IZoneDragAndDropService ZoneDragAndDropService { get; }

    /// <summary>
    /// Tree of the zones (logical elements).
    /// </summary>
    public ITreeViewService ZoneTreeListView => GetService<ITreeViewService>(nameof(ZoneTreeListView));

    /// <summary>
    /// Tree of the devices that can be dragged into the zones.
    /// </summary>
    public ITreeViewService DeviceTreeListView => GetService<ITreeViewService>(nameof(DeviceTreeListView));

    public ObservableCollection<Device> Devices => Manager.Panels;

    public ObservableCollection<LogicalElement> LogicalElements => Manager.AllLogicalElements;

    public GeneralSetting GeneralSetting => Manager.GeneralSetting;

    public virtual LogicalElement SelectedLogicalElement
    {
        get => selectedLogicalElement;
        set
        {
            if (!SetValue(ref selectedLogicalElement, value))
                return;

            ElementName = selectedLogicalElement?.Name ?? ResManager.Element;
            BuildCollection();
        }
    }

    public ObservableCollection<LogicalElement> SelectedLogicalElements { get; set; }

    public LogicalElement LightLogicalElement
    {
        get => lightLogicalElement;
        set => SetValue(ref lightLogicalElement, value);
    }

    /// <summary>
    /// Entities taken up by the current drag, filled by OnDrag/OnDragElement.
    /// </summary>
    public List<Entity> DragElements { get; }

    /// <summary>
    /// Outputs that can be bound to the selected zone, by signal kind.
    /// </summary>
    public ObservableCollection<Device> FireDevices { get; }

    public ObservableCollection<Device> AttentionDevices { get; }

    public ObservableCollection<Device> DefectDevices { get; }

    /// <summary>
    /// Other groups of the selected group's panel.
    /// </summary>
    public ObservableCollection<Group> Groups { get; }

    public virtual string RemoveString => ResManager.Remove;

    public bool CanLightElement => IsLight || SelectedLogicalElement != null;

    #endregion

    #region Filters

    /// <summary>
    /// Whether a device is shown in the device tree of the section.
    /// </summary>
    public virtual bool IsNeedDevice(Device device) => false;

    /// <summary>
    /// Whether a logical element is shown in the zone tree of the section.
    /// </summary>
    public virtual bool IsNeedLogicalElement(LogicalElement logicalElement) => false;

    public ICommand CustomNodeFilterCommand => new DelegateCommand<NodeFilterArgs>(OnCustomNodeFilter);

    private void OnCustomNodeFilter(NodeFilterArgs e)
    {
        e.Visible = e.Item switch
        {
            Device device => IsNeedDevice(device) && e.DefaultVisibility,
            LogicalElement logicalElement => IsNeedLogicalElement(logicalElement) && e.DefaultVisibility,
            _ => e.Visible
        };
    }

    /// <summary>
    /// Fills the output lists of the selected zone.
    /// </summary>
    protected virtual void BuildCollection()
    {
    }

    public override void RefreshCollection()
    {
        LightLogicalElement = (LogicalElement)Entity.GetLightElements()
            .FirstOrDefault(item => item is LogicalElement element && LogicalElements.Contains(element));
        BuildCollection();
    }

    public override Entity GetSelected() => SelectedLogicalElement;

    #endregion

    #region Add / remove

    public abstract void OnShowAddElementCommandExecuted();

    /// <summary>
    /// A zone is added under the logical element of a panel.
    /// </summary>
    public virtual bool CanAddElementViewCommandExecute() => SelectedLogicalElement?.Device is Panel;

    public abstract void OnShowRemoveElementCommandExecuted();

    public virtual bool CanRemoveElementViewCommandExecute() => SelectedLogicalElement != null;

    #endregion

    #region Drag and drop

    /// <summary>
    /// Takes up a device of the device tree for dragging.
    /// </summary>
    protected virtual void OnDrag(object item)
    {
    }

    /// <summary>
    /// Takes up a logical element of the zone tree for dragging.
    /// </summary>
    protected virtual void OnDragElement(object item)
    {
    }

    /// <summary>
    /// Start of a drag: the dragged rows (devices or logical elements).
    /// </summary>
    public ICommand StartDragCommand => new DelegateCommand<IEnumerable>(OnStartDrag);

    private void OnStartDrag(IEnumerable items)
    {
        DragElements.Clear();
        if (items == null)
            return;

        foreach (var item in items)
        {
            OnDrag(item);
            OnDragElement(item);
        }
    }

    /// <summary>
    /// Whether the dragged entities may be dropped onto the logical element.
    /// </summary>
    public bool IsElementDrop(LogicalElement target) =>
        target != null && DragElements.Any() && DragElements.All(item => ZoneDragAndDropService.IsElementDrop(item, target));

    /// <summary>
    /// Drop onto a logical element of the zone tree.
    /// </summary>
    public ICommand DropCommand => new DelegateCommand<LogicalElement>(OnDrop, IsElementDrop);

    private void OnDrop(LogicalElement target)
    {
        var dragElements = DragElements.ToList();
        DragElements.Clear();

        void Drop()
        {
            try
            {
                ZoneDragAndDropService.OnDropElements(dragElements, target);
            }
            catch (Exception ex)
            {
                App.Logger.Error(ex.Message);
            }
        }

        if (ZoneTreeListView != null)
            ZoneTreeListView.UpdateData(Drop);
        else
            Drop();

        BuildCollection();
        RaisePropertiesChanged(nameof(SelectedLogicalElement));
    }

    /// <summary>
    /// Tooltip of one dragged object over the target in values[1] (see DragElementRayConverter).
    /// </summary>
    public DragInfos SetTooltipInfo(object[] values, object obj) => ZoneDragAndDropService.SetTooltipInfo(values, obj);

    #endregion

    #region ISearch, IChangeStateNode

    public void Search() => ZoneTreeListView?.SwitchSearchPanelState(true);

    public void OnExpandAllNodes() => ZoneTreeListView?.ExpandAllNodes();

    public void OnCollapseAllNodes() => ZoneTreeListView?.CollapseAllNodes();

    #endregion
}
