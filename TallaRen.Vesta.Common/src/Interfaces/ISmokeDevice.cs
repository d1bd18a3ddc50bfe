/*
 * Exposes the read-only EPreDust level of a device.
 */
using TallaRen.Vesta.Common.Enums;

namespace TallaRen.Vesta.Common.Interfaces;

public interface ISmokeDevice
{
    EPreDust PreDust { get; }
}
