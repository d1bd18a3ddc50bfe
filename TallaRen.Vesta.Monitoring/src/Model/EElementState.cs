/*
 * Bit flags that can be combined; ZoneElement reports one state plus Defect in the same value.
 */
using System;

namespace TallaRen.Vesta.Monitoring.Model
{
    /// <summary>
    /// Состояния элементов
    /// </summary>
    [Flags]
    public enum EElementState
    {
        None = 0,
        Fire = 1,
        Launch = 2,
        Defect = 4,
        Disable = 8,
        AutoOff = 16,
        SuspendLaunch = 32,
    }
}
