/*
 * Collects a name and a partition type in a dialog, then builds one partition as a Ray plus the
 * LogicalElement that shows it. The caller reads Rays and LogicalElements after
 * AddPartitionCommand has run. CanAddPartition decides when the command is enabled. Changing
 * PartitionType also refreshes the Description text.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using TallaRen.Vesta.Common;
using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Configurator.Annotations;
using TallaRen.Vesta.Vesta.DB;
using TallaRen.Vesta.Vesta.DB.Entities;
using TallaRen.Vesta.Vesta.DB.Entities.Devices;
using DevExpress.Mvvm;
 
namespace TallaRen.Vesta.Configurator.ViewModels.Windows;
 
internal sealed class AddPartitionWindowViewModel : ViewModelBase
{
    private readonly LogicalElement parent;
    private readonly IRepositoryManager manager;
    private string name;
    private EPartitionType partitionType;
 
    public AddPartitionWindowViewModel(LogicalElement parent, IRepositoryManager manager)
    {
        this.parent = parent;
        this.manager = manager;
        this.Rays = new List<Ray>();
        this.LogicalElements = new List<LogicalElement>();
    }
 
    /// <summary>
    /// Both lists start empty and are only appended to, so after one run each holds one item.
    /// </summary>
    public List<Ray> Rays { get; }
 
    public List<LogicalElement> LogicalElements { get; }
 
    public string Name
    {
        get => this.name;
        // The DevExpress SetValue overload without a name takes the calling property's name, so
        // this raises a change for Name.
        set => SetValue(ref this.name, value);
    }
 
    public EPartitionType PartitionType
    {
        get => this.partitionType;
        set
        {
            // SetValue returns false when the value is unchanged, so Description is only re-raised
            // on a real change.
            if (!this.SetValue(ref this.partitionType, value, nameof(PartitionType))) return;
 
            this.RaisePropertiesChanged(nameof(this.Description));
        }
    }
 
    public string Description => (this.PartitionType == EPartitionType.Global) ? ResManager.GlobalPartitionDescription : ResManager.LocalPartitionDescription;
 
    [NotNull]
    public ICommand AddPartitionCommand => new DelegateCommand(this.OnAddPartition, this.CanAddPartition);
 
    /// <summary>
    /// A global partition has no panel and no parent element; a local one is bound to the parent's
    /// device, which is null if that device is not a Panel.
    /// </summary>
    private void OnAddPartition()
    {
        // Local maps to ERayType.Partition and Global to ERayType.GlobalPartition.
        this.Rays.Add(new Ray
        {
            ERayType = this.PartitionType == EPartitionType.Local ? ERayType.Partition : ERayType.GlobalPartition,
            Name = this.Name,
            ParentPanel = this.PartitionType == EPartitionType.Local ? this.parent.Device as Panel : null,
            Algorithm = EAlgorithm.Inactive
        });
 
        // The element takes the first ray in Rays, which on the first run is the ray just added
        // above.
        this.LogicalElements.Add(new LogicalElement
        {
            Ray = this.Rays.First(),
            Name = this.Rays.First().Name,
            Parent = this.PartitionType == EPartitionType.Local ? this.parent : null
        });
    }
 
    private bool CanAddPartition()
    {
        // Global partitions additionally require CheckFlagCount to pass; local ones need only a
        // non-empty name.
        return this.PartitionType == EPartitionType.Local ? !string.IsNullOrEmpty(Name) : !string.IsNullOrEmpty(Name) && this.manager.CheckFlagCount();
    }
}
