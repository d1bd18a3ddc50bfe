using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows.Input;
using TallaRen.Vesta.Common;
using TallaRen.Vesta.Common.Interfaces;
using TallaRen.Vesta.Common.Interfaces.Commands;
using TallaRen.Vesta.Configurator.Models;
using TallaRen.Vesta.Configurator.Services.Interfaces;
using TallaRen.Vesta.Vesta.DB;
using TallaRen.Vesta.Vesta.DB.Entities;
using TallaRen.Vesta.Vesta.DB.Entities.Base;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Xpf;

namespace TallaRen.Vesta.Configurator.ViewModels.Base;

/// <summary>
/// Shared logic of the tactic sections (local tactics and systems): the selected tactic and its
/// containers (start signals, activated groups, blocked groups), the tree of logical elements that
/// can be dragged into a container, and removing an element from a tactic.
/// </summary>
public abstract class TacticViewModel : ElementNavBarViewModel, IAddElement, IRemoveElement, ICanLightElement, ILightElement
{
    #region Fields

    protected readonly IElementService ElementService;
    protected readonly IRepositoryManager Manager;

    protected LogicalElement selectedLogicalElement;

    private TacticContainers tacticContainers;
    private TacticContainer selectedTacticContainer;
    private Entity selectedContainerElement;
    private string tacticName = string.Empty;
    private LogicalElement lightLogicalElement;
    private ObservableCollection<LogicalElement> selectedLogicalElements;

    #endregion

    protected TacticViewModel(IElementService elementService, IRepositoryManager manager)
    {
        ElementService = elementService;
        Manager = manager;
        ElementName = ResManager.Element;
        SelectedTactics = new ObservableCollection<Tactic>();
        SelectedLogicalElements = new ObservableCollection<LogicalElement>();
        DragElements = new List<LogicalElement>();
    }

    #region Properties

    public abstract Tactic SelectedTactic { get; set; }

    public abstract TacticElement SelectedElementTactic { get; set; }

    public virtual LogicalElement SelectedLogicalElement
    {
        get => selectedLogicalElement;
        set => SetProperty(ref selectedLogicalElement, value);
    }

    public ObservableCollection<Tactic> SelectedTactics { get; set; }

    public ObservableCollection<LogicalElement> SelectedLogicalElements
    {
        get => selectedLogicalElements;
        set
        {
            if (selectedLogicalElements != null)
                selectedLogicalElements.CollectionChanged -= SelectedLogicalElementsOnCollectionChanged;
            selectedLogicalElements = value;
            if (selectedLogicalElements != null)
                selectedLogicalElements.CollectionChanged += SelectedLogicalElementsOnCollectionChanged;
            RaisePropertyChanged();
        }
    }

    public ObservableCollection<LogicalElement> LogicalElements => Manager.AllLogicalElements;

    public LogicalElement LightLogicalElement
    {
        get => lightLogicalElement;
        set => SetProperty(ref lightLogicalElement, value);
    }

    /// <summary>
    /// Containers of the selected tactic; null while no tactic is selected.
    /// </summary>
    public TacticContainers TacticContainers
    {
        get => tacticContainers;
        set => SetProperty(ref tacticContainers, value);
    }

    public TacticContainer SelectedTacticContainer
    {
        get => selectedTacticContainer;
        set => SetProperty(ref selectedTacticContainer, value);
    }

    /// <summary>
    /// Row picked in a container: its tactic element becomes SelectedElementTactic.
    /// </summary>
    public Entity SelectedContainerElement
    {
        get => selectedContainerElement;
        set
        {
            if (!SetProperty(ref selectedContainerElement, value) || value is not LogicalElement element)
                return;

            var container = TacticContainers?.FirstOrDefault(item => item.Collections.Contains(element));
            SelectedElementTactic = SelectedTactic?.TacticElements.FirstOrDefault(item =>
                item.LogicalElement?.ElementGuid == element.ElementGuid && (container == null || item.Type == container.Type));
        }
    }

    public string TacticName
    {
        get => tacticName;
        set => SetProperty(ref tacticName, value);
    }

    /// <summary>
    /// Logical elements taken up by the current drag, filled by OnDrag.
    /// </summary>
    public List<LogicalElement> DragElements { get; }

    public virtual string RemoveString => ResManager.Remove;

    public bool CanLightElement => IsLight || SelectedLogicalElement != null;

    public override Entity GetSelected() => SelectedLogicalElement;

    #endregion

    #region Containers

    /// <summary>
    /// Refills each container with the logical elements the selected tactic holds in its role.
    /// </summary>
    public void RefreshTacticContainers()
    {
        if (TacticContainers == null)
            return;

        foreach (var container in TacticContainers)
        {
            container.Collections.Clear();
            SelectedTactic?.TacticElements
                .Where(item => item.Type == container.Type && item.LogicalElement != null)
                .ForEach(item => container.Collections.Add(item.LogicalElement));
        }
    }

    protected virtual void SelectedLogicalElementsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
    }

    /// <summary>
    /// Removes the selected element from the selected tactic.
    /// </summary>
    public ICommand RemoveElementTacticCommand => new DelegateCommand(OnRemoveElementTactic, () => SelectedElementTactic != null);

    protected virtual void OnRemoveElementTactic()
    {
        if (SelectedElementTactic == null)
            return;

        try
        {
            Manager.RemoveTacticElement(SelectedElementTactic);
            SelectedElementTactic = null;
            RefreshTacticContainers();
        }
        catch (Exception ex)
        {
            App.Logger.Error(ex.Message);
        }
    }

    #endregion

    #region Filters

    public virtual bool IsNeedLogicalElement(LogicalElement element) => false;

    public ICommand CustomNodeFilterCommand => new DelegateCommand<NodeFilterArgs>(OnCustomNodeFilter);

    private void OnCustomNodeFilter(NodeFilterArgs e)
    {
        if (e.Item is LogicalElement element)
            e.Visible = IsNeedLogicalElement(element) && e.DefaultVisibility;
    }

    #endregion

    #region Add / remove

    public abstract void OnShowAddElementCommandExecuted();

    public abstract bool CanAddElementViewCommandExecute();

    public abstract void OnShowRemoveElementCommandExecuted();

    public virtual bool CanRemoveElementViewCommandExecute() => SelectedTactic != null || SelectedTactics.Any();

    #endregion

    #region Drag and drop

    /// <summary>
    /// Takes up a logical element for dragging when the section allows it.
    /// </summary>
    protected virtual void OnDrag(object item)
    {
    }

    /// <summary>
    /// Puts a dragged element into a container of the selected tactic.
    /// </summary>
    protected abstract void OnDropElement(LogicalElement dragElement, TacticContainer container);

    /// <summary>
    /// Whether the element may go into the container (also colours the drag tooltip).
    /// </summary>
    public abstract bool IsElementDrop(LogicalElement element, TacticContainer container);

    /// <summary>
    /// Start of a drag: the dragged rows.
    /// </summary>
    public ICommand StartDragCommand => new DelegateCommand<IEnumerable>(OnStartDrag);

    private void OnStartDrag(IEnumerable items)
    {
        DragElements.Clear();
        if (items == null || SelectedTactic == null)
            return;

        foreach (var item in items)
            OnDrag(item);
    }

    /// <summary>
    /// Drop onto a container of the selected tactic.
    /// </summary>
    public ICommand DropCommand => new DelegateCommand<TacticContainer>(OnDrop, CanDrop);

    private bool CanDrop(TacticContainer container) =>
        SelectedTactic != null && DragElements.Any() && DragElements.All(item => IsElementDrop(item, container));

    private void OnDrop(TacticContainer container)
    {
        // Each element is checked again, since the previous one dropped may use up the room.
        DragElements.ToList().ForEach(item =>
        {
            if (IsElementDrop(item, container))
                OnDropElement(item, container);
        });
        DragElements.Clear();
    }

    #endregion
}
