/*
 * Lists the output signals an exit can be driven by, grouped by a Category attribute into Zone,
 * FireZone and General signals. Values 0 to 12 carry localized display names, while 13, 19, 21 and
 * 22 carry neither attribute.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace TallaRen.Vesta.Common.Enums;

public enum EExitTypeSignal
{
    /// <summary>
    /// Category is the System.ComponentModel attribute, and its string is a plain literal. Any
    /// grouping that matches on it must spell Zone, FireZone or General exactly.
    /// </summary>
    [Category("Zone")]
    [Display(Name = nameof(ResManager.OnStartDelaySignal), ResourceType = typeof(ResManager))]
    OnStartDelay = 0,
    [Category("Zone")]
    [Display(Name = nameof(ResManager.OnStartDoneSignal), ResourceType = typeof(ResManager))]
    OnStartDone = 1,
    [Category("Zone")]
    [Display(Name = nameof(ResManager.OnStartSignal), ResourceType = typeof(ResManager))]
    OnStart = 2,
    /// <summary>
    /// OnAttention is declared before OnFire but holds 12. Enum.GetValues sorts by value, so it
    /// lists OnAttention after OnFailureGeneral, not here.
    /// </summary>
    [Category("FireZone")]
    [Display(Name = nameof(ResManager.OnAttentionSignal), ResourceType = typeof(ResManager))]
    OnAttention = 12,
    [Category("FireZone")]
    [Display(Name = nameof(ResManager.OnFireSignal), ResourceType = typeof(ResManager))]
    OnFire = 3,
    [Category("Zone")]
    [Display(Name = nameof(ResManager.OnFireStartSignal), ResourceType = typeof(ResManager))]
    OnFireStart = 4,
    [Category("Zone")]
    [Display(Name = nameof(ResManager.OnAutoOnSignal), ResourceType = typeof(ResManager))]
    OnAutoOn = 5,
    [Category("Zone")]
    [Display(Name = nameof(ResManager.OnAutoOffSignal), ResourceType = typeof(ResManager))]
    OnAutoOff = 6,
    [Category("Zone")]
    [Display(Name = nameof(ResManager.OnFailureSignal), ResourceType = typeof(ResManager))]
    OnFailure = 7,
    [Category("General")]
    [Display(Name = nameof(ResManager.OnStartGeneralSignal), ResourceType = typeof(ResManager))]
    OnStartGeneral = 8,
    [Category("General")]
    [Display(Name = nameof(ResManager.OnFireGeneralSignal), ResourceType = typeof(ResManager))]
    OnFireGeneral = 9,
    [Category("General")]
    [Display(Name = nameof(ResManager.OnFireStartGeneralSignal), ResourceType = typeof(ResManager))]
    OnFireStartGeneral = 10,
    [Category("General")]
    [Display(Name = nameof(ResManager.OnFailureGeneralSignal), ResourceType = typeof(ResManager))]
    OnFailureGeneral = 11,

    // Used by the Configurator.
    ActuatorDamper = 13,
    /// <summary>
    /// Numbering skips 14 to 18 and 20. The explicit values stay fixed whatever order the members
    /// are declared in.
    /// </summary>
    EntryStartDone = 19,
    SendOutputRele = 21,
    Sound = 22
}
