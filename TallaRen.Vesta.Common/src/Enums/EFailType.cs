/*
 * Failure handling choices. None, UseSystem and UseLocalElement have localized display names,
 * while ControlPanel, Local and Total, numbered 3 to 5, have none.
 */
using System.ComponentModel.DataAnnotations;

namespace TallaRen.Vesta.Common.Enums;

public enum EFailType
{
    [Display(Name = nameof(ResManager.NoneFailType), ResourceType = typeof(ResManager))]
    None = 0,
    [Display(Name = nameof(ResManager.UseSystemNoneFailType), ResourceType = typeof(ResManager))]
    UseSystem = 1,
    [Display(Name = nameof(ResManager.UseLocalElementNoneFailType), ResourceType = typeof(ResManager))]
    UseLocalElement = 2,

    // Used by the Configurator.
    ControlPanel = 3,
    Local = 4,
    Total = 5
}
