/*
 * Lists the kinds of input signal an entry can take, numbered 0 to 20 with no gaps. Members 0 to
 * 12 get localized display names through ResManager. The rest carry no Display attribute, so a
 * display-name lookup finds nothing for them.
 */
using System.ComponentModel.DataAnnotations;

namespace TallaRen.Vesta.Common.Enums;

public enum EEntryTypeSignal
{
    /// <summary>
    /// Name holds the name of a static ResManager property, which DisplayAttribute.GetName() reads.
    /// Because of nameof, renaming that resource property breaks the build instead of failing
    /// silently at run time.
    /// </summary>
    [Display(Name = nameof(ResManager.FireSignal), ResourceType = typeof(ResManager))]
    Fire = 0,
    [Display(Name = nameof(ResManager.FireIprSignal), ResourceType = typeof(ResManager))]
    FireIpr = 1,
    [Display(Name = nameof(ResManager.StartNowSignal), ResourceType = typeof(ResManager))]
    StartNow = 2,
    [Display(Name = nameof(ResManager.StartDelaySignal), ResourceType = typeof(ResManager))]
    StartDelay = 3,
    [Display(Name = nameof(ResManager.AutoOffStopSignal), ResourceType = typeof(ResManager))]
    AutoOffStop = 4,
    [Display(Name = nameof(ResManager.AutoOffSignal), ResourceType = typeof(ResManager))]
    AutoOff = 5,
    [Display(Name = nameof(ResManager.AutoOnSignal), ResourceType = typeof(ResManager))]
    AutoOn = 6,
    [Display(Name = nameof(ResManager.DoorOpenSignal), ResourceType = typeof(ResManager))]
    DoorOpen = 7,
    [Display(Name = nameof(ResManager.SuccessStartSignal), ResourceType = typeof(ResManager))]
    SuccessStart = 8,
    [Display(Name = nameof(ResManager.PauseStartSignal), ResourceType = typeof(ResManager))]
    PauseStart = 9,
    [Display(Name = nameof(ResManager.FailureSignal), ResourceType = typeof(ResManager))]
    Failure = 10,
    [Display(Name = nameof(ResManager.FailureStopSignal), ResourceType = typeof(ResManager))]
    FailureStop = 11,
    [Display(Name = nameof(ResManager.FailureGermSignal), ResourceType = typeof(ResManager))]
    FailureGerm = 12,

    // Used by the Configurator.
    Disconnected = 13,
    Door = 14,
    EntryGuardDoor = 15,
    K = 16,
    OnOff = 17,
    SignalReservGroup = 18,
    Tech = 19,
    Technologic_pass = 20
}
