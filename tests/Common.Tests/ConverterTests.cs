using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Common.Enums.Converter;

namespace Common.Tests;

public class ConverterTests
{
    [Fact]
    public void EnumStringsRoundTrip()
    {
        Assert.All(Enum.GetValues<EParity>(), v => Assert.Equal(v, EParityConverter.GetBaudRateEnum(EParityConverter.GetBaudRateString(v))));
        Assert.All(Enum.GetValues<EBaudRate>(), v => Assert.Equal(v, EBaudRateConverter.GetBaudRateEnum(EBaudRateConverter.GetBaudRateString(v))));
        Assert.All(Enum.GetValues<EAlgorithm>(), v => Assert.Equal(v, EAlgorithmConverter.GetStateEnum(EAlgorithmConverter.GetStateString(v))));
        Assert.All(Enum.GetValues<EStateWhileReask>(), v => Assert.Equal(v, EStateWhileReaskConverter.GetStateEnum(EStateWhileReaskConverter.GetStateString(v))));
        Assert.All(Enum.GetValues<EKeyAccess>(), v => Assert.Equal(v, EKeyAccessConverter.GetAccessEnum(EKeyAccessConverter.GetActionString(v))));
        Assert.All(Enum.GetValues<EAccessKeyAction>().Where(v => EAccessKeyActionConverter.GetActionString(v) != null), v => Assert.Equal(v, EAccessKeyActionConverter.GetActionEnum(EAccessKeyActionConverter.GetActionString(v))));
        Assert.All(Enum.GetValues<EEntryTypeSignal>(), v => Assert.Equal(v, EEntryTypeSignalConverter.GetSignalEnum(EEntryTypeSignalConverter.GetSignalString(v), default)));
        Assert.All(Enum.GetValues<EKeyAction>().Where(v => EKeyActionConverter.GetActionString(v) != null), v => Assert.Equal(v, EKeyActionConverter.GetActionEnum(EKeyActionConverter.GetActionString(v))));
        Assert.All(Enum.GetValues<ELedMode>().Where(v => v != ELedMode.PowerDevice), v => Assert.Equal(v, ELedModConverter.GetModeEnum(ELedModConverter.GetModeString(v))));
        Assert.All(Enum.GetValues<EFireDetectorType>(), v => Assert.Equal(v, EFireDetectorTypeConverter.GetFireDetectorTypeEnum(EFireDetectorTypeConverter.GetFireDetectorTypeInt(v))));
        Assert.All(Enum.GetValues<ELightMode>(), v => Assert.Equal(v, ELightModeConverter.GetLightModeEnum(ELightModeConverter.GetLightModeInt(v))));
    }

    [Fact]
    public void UnknownStringsFallBack()
    {
        Assert.Equal(EParity.None, EParityConverter.GetBaudRateEnum("mark"));
        Assert.Equal(EEntryTypeSignal.Fire, EEntryTypeSignalConverter.GetSignalEnum("bogus", EEntryTypeSignal.Fire));
        Assert.Null(EKeyActionConverter.GetActionEnum("bogus"));
    }
}
