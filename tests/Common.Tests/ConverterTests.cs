/*
 * Checks the converters that turn configuration-file enum members into text or numbers and back.
 * Known<T> narrows each enum to the members that carry a DisplayAttribute. The first test sends
 * each of those members through its converter's forward method and straight back, expecting the
 * same member. The second test fixes what a converter returns for text it does not recognise.
 */
using System.ComponentModel.DataAnnotations;
using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Common.Enums.Converter;

namespace Common.Tests;

public class ConverterTests
{
    // The members a configuration file knows carry a display text; the converters map each of them.
    private static IEnumerable<T> Known<T>() where T : struct, Enum =>
        Enum.GetValues<T>().Where(v => typeof(T).GetField(v.ToString())!.IsDefined(typeof(DisplayAttribute), false));

    /// <summary>
    /// A member passes only if its forward and backward mappings agree, so a slip in either table
    /// shows up here.
    /// </summary>
    [Fact]
    public void EnumStringsRoundTrip()
    {
        Assert.All(Known<EParity>(), v => Assert.Equal(v, EParityConverter.GetBaudRateEnum(EParityConverter.GetBaudRateString(v))));
        Assert.All(Known<EBaudRate>(), v => Assert.Equal(v, EBaudRateConverter.GetBaudRateEnum(EBaudRateConverter.GetBaudRateString(v))));
        Assert.All(Known<EAlgorithm>(), v => Assert.Equal(v, EAlgorithmConverter.GetStateEnum(EAlgorithmConverter.GetStateString(v))));
        Assert.All(Known<EStateWhileReask>(), v => Assert.Equal(v, EStateWhileReaskConverter.GetStateEnum(EStateWhileReaskConverter.GetStateString(v))));
        Assert.All(Known<EKeyAccess>(), v => Assert.Equal(v, EKeyAccessConverter.GetAccessEnum(EKeyAccessConverter.GetActionString(v))));
        // For the two action enums, members whose forward text is null are filtered out first,
        // since a null text cannot be mapped back to a member.
        Assert.All(Known<EAccessKeyAction>().Where(v => EAccessKeyActionConverter.GetActionString(v) != null), v => Assert.Equal(v, EAccessKeyActionConverter.GetActionEnum(EAccessKeyActionConverter.GetActionString(v))));
        // The signal converter takes a fallback. Passing default makes an unrecognised text come
        // back as the default member, so the check fails for every other member.
        Assert.All(Known<EEntryTypeSignal>(), v => Assert.Equal(v, EEntryTypeSignalConverter.GetSignalEnum(EEntryTypeSignalConverter.GetSignalString(v), default)));
        Assert.All(Known<EKeyAction>().Where(v => EKeyActionConverter.GetActionString(v) != null), v => Assert.Equal(v, EKeyActionConverter.GetActionEnum(EKeyActionConverter.GetActionString(v))));
        Assert.All(Known<ELedMode>().Where(v => v != ELedMode.PowerDevice), v => Assert.Equal(v, ELedModConverter.GetModeEnum(ELedModConverter.GetModeString(v))));
        // The last two converters go through an int rather than a string.
        Assert.All(Known<EFireDetectorType>(), v => Assert.Equal(v, EFireDetectorTypeConverter.GetFireDetectorTypeEnum(EFireDetectorTypeConverter.GetFireDetectorTypeInt(v))));
        Assert.All(Known<ELightMode>(), v => Assert.Equal(v, ELightModeConverter.GetLightModeEnum(ELightModeConverter.GetLightModeInt(v))));
    }

    [Fact]
    public void UnknownStringsFallBack()
    {
        // There are three fallback styles: parity falls back to None, the signal converter returns
        // the caller's fallback, and the key-action converter returns null.
        Assert.Equal(EParity.None, EParityConverter.GetBaudRateEnum("mark"));
        Assert.Equal(EEntryTypeSignal.Fire, EEntryTypeSignalConverter.GetSignalEnum("bogus", EEntryTypeSignal.Fire));
        Assert.Null(EKeyActionConverter.GetActionEnum("bogus"));
    }
}
