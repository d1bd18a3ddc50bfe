/*
 * Message display modes, each labelled by a Display attribute whose Name is read from the
 * same-named static property of ResManager.
 */
using TallaRen.Vesta.Common;
using System.ComponentModel.DataAnnotations;

namespace TallaRen.Vesta.Monitoring.Model
{
    /// <summary>
    /// Режим отображения (ошибки или команды)
    /// </summary>
    internal enum EMessageType
    {
        [Display(Name = nameof(ResManager.ShowError), ResourceType = typeof(ResManager))]
        Alarm,

        [Display(Name = nameof(ResManager.ShowCommand), ResourceType = typeof(ResManager))]
        Command,

        /// <summary>
        /// Defect mode is shown under the ShowWarning label.
        /// </summary>
        [Display(Name = nameof(ResManager.ShowWarning), ResourceType = typeof(ResManager))]
        Defect,

        [Display(Name = nameof(ResManager.ShowInfo), ResourceType = typeof(ResManager))]
        Info,
    }
}
