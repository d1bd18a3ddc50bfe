namespace TallaRen.Vesta.VestaSdk.Elements.State;

/// <summary>
/// Device type code of a device-type record; None (0) means not loaded or not known.
/// </summary>
public enum EPollerDeviceType : byte
{
    None = 0,
    TEST_HEAT = 1,
    TEST_RBS = 2,
    TEST_SPR = 3,
    TEST_DYMFIRE = 4,
    TEST_REI = 5,
    KNOCKSENSOR = 6,
    AVATARSTB = 7,
    AVATARSTK = 8,
    HEAT_NZSM = 9,
    RBS_NZSM = 10,
    SPR_NZSM = 11,
    DF_NZSM = 12,
    REI_NZSM = 13
}
