/*
 * Feeds hand-written configuration XML to the ImportXML static methods and checks the models they
 * build. GetTypeConfig reads the root's type attribute to pick panel, keyboard or IC mode. The
 * matching GetPanelConfig, GetKeyboardConfig or GetModbusConfig then returns a pair of the built
 * configuration and a text that the tests compare with a password. PanelXml supplies one shared
 * panel document, into which each panel test splices its own zone elements, so good and faulty
 * zones are checked against the same surroundings.
 */
using System.Xml.Linq;
using TallaRen.Vesta.Common;
using TallaRen.Vesta.Common.BuilderXML;
using TallaRen.Vesta.Common.BuilderXML.Model;
using TallaRen.Vesta.Common.Enums;

namespace Common.Tests;

public class ImportXmlTests
{
    /// <summary>
    /// Builds the hex text of an auxData element: length zero bytes with each listed index
    /// overwritten, joined by spaces. For example, AuxData(4, (1, 0xAB)) gives "00 AB 00 00". A
    /// repeated index keeps its last value, and an index past length throws
    /// IndexOutOfRangeException.
    /// </summary>
    private static string AuxData(int length, params (int index, byte value)[] set)
    {
        var bytes = new byte[length];
        foreach (var (index, value) in set) bytes[index] = value;
        return string.Join(" ", bytes.Select(b => b.ToString("X2")));
    }

    /// <summary>
    /// The zones text is interpolated between the devices and the extStart element. The auxData
    /// bytes set here are what the expected password and flags come from.
    /// </summary>
    private static XElement PanelXml(string zones) => XElement.Parse($"""
        <config type="FP" format="3" serial="100" panelId="1">
          <panel id="1" serial="100" type="FP">Main</panel>
          <panel id="2" serial="200" type="FP">Second</panel>
          <device id="1" serial="11" type="mc2_leo" leoType="smoke" zone="1">Hall</device>
          <device id="2" serial="12" type="mc2_leo" leoType="term" zone="1">Stairs</device>
          <device id="3" serial="11" type="mc2_leo" leoType="smoke" zone="2">Copy of the first</device>
          {zones}
          <extStart extZone="5" localZone="1" />
          <auxData>{AuxData(1024, (1012, 0xD2), (1022, 0x12), (1023, 0x34))}</auxData>
        </config>
        """);

    [Fact]
    public void ImportsPanelConfigurationWithDevicesZonesFlagsAndPassword()
    {
        XElement root = PanelXml("""
            <zone id="1" type="zkps" tactic="A" stateWhileReask="atten" blocked="0" reaskTime="30">Zone 1</zone>
            <zone id="2" type="on_off" blocked="1" startDelay="5">Zone 2</zone>
            """);

        Assert.Equal(EDeviceMode.Panel, ImportXML.GetTypeConfig(root));
        var (config, test) = ImportXML.GetPanelConfig(root);

        Assert.Equal("1234", test);
        Assert.Equal(new[] { "Main", "Second" }, config!.Panels.Select(p => p.TextForLoading));
        // The third device repeats the first serial and is dropped.
        Assert.Equal(2, config.Devices.Count);
        // The leoType attribute picks the device type: smoke gives Vesta_S and term gives Vesta_T.
        Assert.Equal(new[] { EDeviceType.Vesta_S, EDeviceType.Vesta_T }, config.Devices.Select(d => d.DeviceType));
        Assert.All(config.Devices, d => Assert.IsType<DeviceEntry>(d));
        // The serial "11" comes back padded with leading zeros to eight digits.
        Assert.Equal("00000011", config.Devices[0].Serial);
        Assert.IsType<ZKPS>(config.Zones[0]);
        Assert.IsType<ONOFF>(config.Zones[1]);
        Assert.Equal("Zone 2", config.Zones[1].Name);
        Assert.Equal(new[] { 3, 1, 0, 2 }, config.Flags.Take(4));
        Assert.Single(config.Links);
    }

    [Fact]
    public void ImportsAPlainDisplayWhoseSerialEndsInNoVariantDigit()
    {
        XElement root = XElement.Parse($"""
            <config type="FP" format="3" serial="100" panelId="1">
              <device id="1" serial="14900000" type="aso">Display</device>
              <auxData>{AuxData(1024)}</auxData>
            </config>
            """);

        Assert.Equal(EDeviceType.Display, Assert.Single(ImportXML.GetPanelConfig(root).config!.Devices).DeviceType);
    }

    [Fact]
    public void ImportsKeyboardConfigurationWithKeysLedsSectionsAndPassword()
    {
        XElement root = XElement.Parse($"""
            <config type="DC64" format="2" serial="11900001" panelId="1">
              <panel id="1" serial="100" type="FP">Main</panel>
              <key_reset access="2" />
              <key_1 action="resetZone 3 5" access="1" />
              <key_2 action="stopSound" access="2" />
              <led_1 mode="fireZone 2" sound="1" />
              <section id="1" zone="4" fireZone="1 2" />
              <key_start access="1" />
              <iButton code="0011AA" enable="1 2" action="access2" />
              <auxData>{AuxData(64, (62, 0x56), (63, 0x78))}</auxData>
            </config>
            """);

        Assert.Equal(EDeviceMode.Keyboard, ImportXML.GetTypeConfig(root));
        var (config, test) = ImportXML.GetKeyboardConfig(root);

        Assert.Equal("5678", test);
        Assert.Equal(EDeviceType.D64, config!.DeviceType);
        // key_reset and key_start carry only an access attribute, so their Action stays null;
        // their type comes from the element name, in file order.
        Assert.Equal(new[] { EKeyType.Reset, EKeyType.StartSection }, config.Keys.Where(k => k.Action == null).Select(k => k.Type));
        // The action attribute is split at spaces, so "resetZone 3 5" gives the action "resetZone"
        // and the elements "3" and "5". A led's mode text is split the same way.
        XmlKey key = config.Keys.Single(k => k.Id == 1 && k.Action != null);
        Assert.Equal("resetZone", key.Action);
        Assert.Equal(new[] { "3", "5" }, key.Elements);
        Assert.Equal(2, config.Keys.Count(k => k.Action != null));
        Assert.Equal(new[] { "2" }, config.Leds.Single().Elements);
        Assert.Equal(new[] { "1", "2" }, config.Sections.Single().FireZone);
        Assert.Equal("access2", config.Buttons.Single().Action);
    }

    [Fact]
    public void ImportsModbusConfigurationWithTags()
    {
        // An IC document has no auxData and keeps its Modbus settings as root attributes; with no
        // auxData the password text is empty, not null.
        XElement root = XElement.Parse("""
            <config type="IC" serial="300" panelId="1" modbus_baud="9600" modbus_parity="even">
              <tag type="zone" panel="1" address="3" />
              <tag type="device" panel="1" address="7" />
            </config>
            """);

        Assert.Equal(EDeviceMode.IC, ImportXML.GetTypeConfig(root));
        var (config, test) = ImportXML.GetModbusConfig(root);

        Assert.Equal(string.Empty, test);
        Assert.Equal("9600", config.ModbusBaud);
        Assert.Equal(new[] { "3", "7" }, config.Tags.Select(t => t.Address));
    }

    [Fact]
    public void ReportsHarmlessMistakesInsteadOfThrowing()
    {
        // Each attribute of the first zone is out of range in its own way: a lowercase tactic, an
        // unknown state and a reask time of 300. The second zone has a type that no zone model
        // takes.
        XElement root = PanelXml("""
            <zone id="1" type="zkps" tactic="a" stateWhileReask="maybe" blocked="0" reaskTime="300">Bad zone</zone>
            <zone id="2" type="pump">Unknown type</zone>
            """);

        Assert.Null(ImportXML.GetTypeConfig(new XElement("config", new XAttribute("type", "99"))));
        var (config, _) = ImportXML.GetPanelConfig(root);

        // The zone of unknown type leaves a null in its slot, so later zones keep their positions.
        Assert.Null(config!.Zones[1]);
        // The bad values are kept on the model, and CheckSettings returns a text naming each of
        // them instead of the import throwing.
        string errors = ((ZKPS)config.Zones[0]).CheckSettings();
        Assert.Contains("a", errors);
        Assert.Contains("maybe", errors);
        Assert.Contains("300", errors);
        // A format 1 file cannot hold the link that format 2 added; format 0 checks nothing.
        Assert.Contains(ResManager.BuildLink, config.GetUncorrectFormat(1));
        Assert.Empty(config.GetUncorrectFormat(0));
        // A StartDelay2 of "0" passes the format 2 check, while "7" is reported under the
        // StartDelay2Group text.
        Assert.Empty(new APT { StartDelay2 = "0" }.GetUncorrectFormat(2));
        Assert.Contains(ResManager.StartDelay2Group, new APT { StartDelay2 = "7" }.GetUncorrectFormat(2));
    }
}
