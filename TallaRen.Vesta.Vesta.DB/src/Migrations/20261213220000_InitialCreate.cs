/*
 * Builds the SQLite schema for the configuration entities and removes it again. Up creates each
 * table only after every table its foreign keys point at, apart from self-references, then indexes
 * each foreign key column that no composite primary key already leads with. Entity rows are keyed
 * by an ElementGuid kept as TEXT, flags are kept as INTEGER 0 or 1, and many-to-many links live in
 * two-column tables whose rows go when either end is deleted. Down drops the tables in the reverse
 * direction, link tables first and Devices, Descriptions and GeneralSettings last, so no table
 * goes while a remaining table still references it.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace TallaRen.Vesta.Vesta.DB.Migrations
{
    /// <inheritdoc />
    public partial class InitialCreate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Access keys have no foreign keys of their own. They reach panels, keyboards, keys
            // and logical elements only through the AccessKey link tables made further down, so
            // deleting an access key removes those link rows and leaves the other ends in place.
            // Action and ESwitchElement are NOT NULL integers, so each row holds some value for
            // them even when nothing was chosen.
            migrationBuilder.CreateTable(
                name: "AccessKeys",
                columns: table => new
                {
                    ElementGuid = table.Column<Guid>(type: "TEXT", nullable: false),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    Code = table.Column<string>(type: "TEXT", nullable: true),
                    Action = table.Column<int>(type: "INTEGER", nullable: false),
                    ESwitchElement = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // ElementGuid is the primary key of each entity table in this schema; the Guid
                    // is stored as TEXT because SQLite has no GUID column type.
                    table.PrimaryKey("PK_AccessKeys", x => x.ElementGuid);
                });

            // Descriptions form a tree inside one table: ParentGuid points back into Descriptions,
            // and a null ParentGuid marks a root. IsDefaultDescription is a bool kept as INTEGER 0
            // or 1 and may not be null.
            migrationBuilder.CreateTable(
                name: "Descriptions",
                columns: table => new
                {
                    ElementGuid = table.Column<Guid>(type: "TEXT", nullable: false),
                    Abbreviation = table.Column<string>(type: "TEXT", nullable: true),
                    Notation = table.Column<string>(type: "TEXT", nullable: true),
                    IsDefaultDescription = table.Column<bool>(type: "INTEGER", nullable: false),
                    ParentGuid = table.Column<Guid>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Descriptions", x => x.ElementGuid);
                    // Deleting a description cascades to its children and from them on down, so a
                    // whole subtree goes with its root. Devices that pointed at any removed
                    // description keep their rows; their DescriptionGuid is set to null by the
                    // Devices foreign key further down.
                    table.ForeignKey(
                        name: "FK_Descriptions_Descriptions_ParentGuid",
                        column: x => x.ParentGuid,
                        principalTable: "Descriptions",
                        principalColumn: "ElementGuid",
                        onDelete: ReferentialAction.Cascade);
                });

            // General settings are referenced only by Devices.SettingGuid. The text columns are
            // all nullable, while EntryCategory and ExitCategory are required integers, so a new
            // row always carries some value for both.
            migrationBuilder.CreateTable(
                name: "GeneralSettings",
                columns: table => new
                {
                    ElementGuid = table.Column<Guid>(type: "TEXT", nullable: false),
                    PasswordConfig = table.Column<string>(type: "TEXT", nullable: true),
                    EntryCategory = table.Column<int>(type: "INTEGER", nullable: false),
                    ExitCategory = table.Column<int>(type: "INTEGER", nullable: false),
                    TextSettingPanel = table.Column<string>(type: "TEXT", nullable: true),
                    TextSettingIC = table.Column<string>(type: "TEXT", nullable: true),
                    TextSettingDetector = table.Column<string>(type: "TEXT", nullable: true),
                    TextSettingEntry = table.Column<string>(type: "TEXT", nullable: true),
                    TextSettingExit = table.Column<string>(type: "TEXT", nullable: true),
                    TextSettingSiren = table.Column<string>(type: "TEXT", nullable: true),
                    TextSettingStartModule = table.Column<string>(type: "TEXT", nullable: true),
                    TextSettingPowerSupply = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    // Nothing else in this table is constrained, so several settings rows can
                    // coexist; the schema itself does not limit them to one.
                    table.PrimaryKey("PK_GeneralSettings", x => x.ElementGuid);
                });

            // Every device kind shares this one table. Discriminator records which entity class a
            // row belongs to and may hold at most 13 characters. The columns after it are nullable
            // because each belongs only to some derived kinds, and a row of another kind leaves
            // them null. Prefixed columns such as EntryDevice_FailureDelay beside FailureDelay, or
            // IPTDevice_NoBadNet beside NoBadNet, keep apart properties of the same name declared
            // on different derived kinds that would otherwise collide in the shared table.
            migrationBuilder.CreateTable(
                name: "Devices",
                columns: table => new
                {
                    ElementGuid = table.Column<Guid>(type: "TEXT", nullable: false),
                    Type = table.Column<int>(type: "INTEGER", nullable: false),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    SerialNumber = table.Column<string>(type: "TEXT", nullable: true),
                    Address = table.Column<int>(type: "INTEGER", nullable: true),
                    AddressString = table.Column<string>(type: "TEXT", nullable: true),
                    Active = table.Column<bool>(type: "INTEGER", nullable: false),
                    State = table.Column<bool>(type: "INTEGER", nullable: false),
                    CountNoAddressDevice = table.Column<int>(type: "INTEGER", nullable: false),
                    Floor = table.Column<string>(type: "TEXT", nullable: true),
                    NumberRoom = table.Column<string>(type: "TEXT", nullable: true),
                    NameRoom = table.Column<string>(type: "TEXT", nullable: true),
                    Notation = table.Column<string>(type: "TEXT", nullable: true),
                    TextForLoading = table.Column<string>(type: "TEXT", nullable: true),
                    IsUniqTextForLoading = table.Column<bool>(type: "INTEGER", nullable: false),
                    PowerSupplyMode = table.Column<int>(type: "INTEGER", nullable: false),
                    PSCaseOpening = table.Column<bool>(type: "INTEGER", nullable: false),
                    ParentGuid = table.Column<Guid>(type: "TEXT", nullable: true),
                    ParentPanelGuid = table.Column<Guid>(type: "TEXT", nullable: true),
                    SettingGuid = table.Column<Guid>(type: "TEXT", nullable: true),
                    DescriptionGuid = table.Column<Guid>(type: "TEXT", nullable: true),
                    Discriminator = table.Column<string>(type: "TEXT", maxLength: 13, nullable: false),
                    TypeEntry = table.Column<int>(type: "INTEGER", nullable: true),
                    TypeSignal = table.Column<int>(type: "INTEGER", nullable: true),
                    EAlarm = table.Column<int>(type: "INTEGER", nullable: true),
                    EBreak = table.Column<int>(type: "INTEGER", nullable: true),
                    EShort = table.Column<int>(type: "INTEGER", nullable: true),
                    AlarmDelay = table.Column<int>(type: "INTEGER", nullable: true),
                    AlarmOffDelay = table.Column<int>(type: "INTEGER", nullable: true),
                    EntryDevice_FailureDelay = table.Column<int>(type: "INTEGER", nullable: true),
                    EntryDevice_FailureOffDelay = table.Column<int>(type: "INTEGER", nullable: true),
                    EntryDevice_NoAnswerDelay = table.Column<int>(type: "INTEGER", nullable: true),
                    EnableAlarmAfterBad = table.Column<bool>(type: "INTEGER", nullable: true),
                    EnableAutoRearm = table.Column<bool>(type: "INTEGER", nullable: true),
                    EnableResetShl = table.Column<bool>(type: "INTEGER", nullable: true),
                    InvertAlarm = table.Column<bool>(type: "INTEGER", nullable: true),
                    NoBadIfZoneAlarm = table.Column<bool>(type: "INTEGER", nullable: true),
                    EntryDevice_NoBadToZone = table.Column<bool>(type: "INTEGER", nullable: true),
                    NoBadNet = table.Column<int>(type: "INTEGER", nullable: true),
                    PreDust = table.Column<int>(type: "INTEGER", nullable: true),
                    SmokeDay = table.Column<int>(type: "INTEGER", nullable: true),
                    IPDLDevice_PreDust = table.Column<int>(type: "INTEGER", nullable: true),
                    Sensitivity = table.Column<int>(type: "INTEGER", nullable: true),
                    SlowComp = table.Column<int>(type: "INTEGER", nullable: true),
                    ThresholdLevel = table.Column<int>(type: "INTEGER", nullable: true),
                    IsHeating = table.Column<bool>(type: "INTEGER", nullable: true),
                    FireDetectorType = table.Column<int>(type: "INTEGER", nullable: true),
                    PerformanceMode = table.Column<int>(type: "INTEGER", nullable: true),
                    IPTDevice_NoBadNet = table.Column<int>(type: "INTEGER", nullable: true),
                    RiseFire = table.Column<int>(type: "INTEGER", nullable: true),
                    TermFire = table.Column<int>(type: "INTEGER", nullable: true),
                    NitaDetector_NoBadNet = table.Column<int>(type: "INTEGER", nullable: true),
                    Signal = table.Column<int>(type: "INTEGER", nullable: true),
                    ActiveMode = table.Column<int>(type: "INTEGER", nullable: true),
                    PassiveMode = table.Column<int>(type: "INTEGER", nullable: true),
                    PowerOn = table.Column<int>(type: "INTEGER", nullable: true),
                    PowerOff = table.Column<int>(type: "INTEGER", nullable: true),
                    ActiveTime = table.Column<int>(type: "INTEGER", nullable: true),
                    StartStage = table.Column<int>(type: "INTEGER", nullable: true),
                    FailureDelay = table.Column<int>(type: "INTEGER", nullable: true),
                    FailureOffDelay = table.Column<int>(type: "INTEGER", nullable: true),
                    NoAnswerDelay = table.Column<int>(type: "INTEGER", nullable: true),
                    AutoOffIfBad = table.Column<bool>(type: "INTEGER", nullable: true),
                    NoBadToZone = table.Column<bool>(type: "INTEGER", nullable: true),
                    NoFailureIfOff = table.Column<bool>(type: "INTEGER", nullable: true),
                    NoFailureIfOn = table.Column<bool>(type: "INTEGER", nullable: true),
                    NoFailureIfZoneAlarm = table.Column<bool>(type: "INTEGER", nullable: true),
                    NetCheckModeOn = table.Column<bool>(type: "INTEGER", nullable: true),
                    NetCheckModeOff = table.Column<bool>(type: "INTEGER", nullable: true),
                    NetCheckModeButtonOn = table.Column<bool>(type: "INTEGER", nullable: true),
                    NetCheckModeButtonOff = table.Column<bool>(type: "INTEGER", nullable: true),
                    NetCheckMode1On = table.Column<bool>(type: "INTEGER", nullable: true),
                    NetCheckMode1Off = table.Column<bool>(type: "INTEGER", nullable: true),
                    NetCheckMode2On = table.Column<bool>(type: "INTEGER", nullable: true),
                    NetCheckMode2Off = table.Column<bool>(type: "INTEGER", nullable: true),
                    Tonality = table.Column<int>(type: "INTEGER", nullable: true),
                    LightMode = table.Column<int>(type: "INTEGER", nullable: true),
                    CheckConnectRs1 = table.Column<bool>(type: "INTEGER", nullable: true),
                    CheckConnectRs2 = table.Column<bool>(type: "INTEGER", nullable: true),
                    OldConfig = table.Column<string>(type: "TEXT", nullable: true),
                    BaudRate = table.Column<int>(type: "INTEGER", nullable: true),
                    Parity = table.Column<int>(type: "INTEGER", nullable: true),
                    CheckLoopRs = table.Column<bool>(type: "INTEGER", nullable: true),
                    CheckPower = table.Column<bool>(type: "INTEGER", nullable: true),
                    CheckLoopDev = table.Column<bool>(type: "INTEGER", nullable: true),
                    CheckLeakage = table.Column<bool>(type: "INTEGER", nullable: true),
                    NoSound = table.Column<bool>(type: "INTEGER", nullable: true),
                    KeepBadMsg = table.Column<int>(type: "INTEGER", nullable: true),
                    KeepAttentionMsg = table.Column<int>(type: "INTEGER", nullable: true),
                    DataVersion = table.Column<DateTime>(type: "TEXT", nullable: true),
                    Format = table.Column<uint>(type: "INTEGER", nullable: true),
                    Password2 = table.Column<string>(type: "TEXT", nullable: true),
                    Password3 = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Devices", x => x.ElementGuid);
                    // Removing a description never removes devices: SetNull clears DescriptionGuid
                    // on each device row that used it and leaves the rest of the row as it was.
                    table.ForeignKey(
                        name: "FK_Devices_Descriptions_DescriptionGuid",
                        column: x => x.DescriptionGuid,
                        principalTable: "Descriptions",
                        principalColumn: "ElementGuid",
                        onDelete: ReferentialAction.SetNull);
                    // The device tree: deleting a device cascades through ParentGuid to its
                    // children and on to theirs. Example: device A holds B, and B holds C;
                    // deleting A removes B, and removing B removes C, so one deletion can take a
                    // whole branch.
                    table.ForeignKey(
                        name: "FK_Devices_Devices_ParentGuid",
                        column: x => x.ParentGuid,
                        principalTable: "Devices",
                        principalColumn: "ElementGuid",
                        onDelete: ReferentialAction.Cascade);
                    // A second path into Devices itself: a row may also name a device in
                    // ParentPanelGuid, and deleting that device deletes each row that names it
                    // there, even rows that are not its direct children. Groups, Rays and Tactics
                    // point at Devices through a column of the same name with the same cascade.
                    table.ForeignKey(
                        name: "FK_Devices_Devices_ParentPanelGuid",
                        column: x => x.ParentPanelGuid,
                        principalTable: "Devices",
                        principalColumn: "ElementGuid",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a settings row keeps the devices and sets their SettingGuid to
                    // null.
                    table.ForeignKey(
                        name: "FK_Devices_GeneralSettings_SettingGuid",
                        column: x => x.SettingGuid,
                        principalTable: "GeneralSettings",
                        principalColumn: "ElementGuid",
                        onDelete: ReferentialAction.SetNull);
                });

            // Pairs access keys with rows of Devices; PanelsElementGuid points into Devices, so
            // the schema itself does not check what kind of device a row names.
            migrationBuilder.CreateTable(
                name: "AccessKeyPanels",
                columns: table => new
                {
                    AccessKeysElementGuid = table.Column<Guid>(type: "TEXT", nullable: false),
                    PanelsElementGuid = table.Column<Guid>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // The composite key forbids recording the same access key and device twice.
                    // Because it leads with AccessKeysElementGuid it also serves lookups by access
                    // key, which is why only PanelsElementGuid gets its own index further down.
                    table.PrimaryKey("PK_AccessKeyPanels", x => new { x.AccessKeysElementGuid, x.PanelsElementGuid });
                    // Deleting the access key deletes its link rows here and leaves the devices
                    // untouched.
                    table.ForeignKey(
                        name: "FK_AccessKeyPanels_AccessKeys_AccessKeysElementGuid",
                        column: x => x.AccessKeysElementGuid,
                        principalTable: "AccessKeys",
                        principalColumn: "ElementGuid",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting the device deletes its link rows here and leaves the access keys
                    // untouched.
                    table.ForeignKey(
                        name: "FK_AccessKeyPanels_Devices_PanelsElementGuid",
                        column: x => x.PanelsElementGuid,
                        principalTable: "Devices",
                        principalColumn: "ElementGuid",
                        onDelete: ReferentialAction.Cascade);
                });

            // Groups are protection zones, including general groups marked by IsGeneralGroup and
            // GeneralGroupType. Address is NOT NULL here, unlike Rays.Address, matching the
            // free-address search in the helper, which reads every group address as present but
            // skips rays without one. Example: groups at 1 and 3 plus a ray with no address leave
            // 2 as the lowest free number. Apart from Name and ParentPanelGuid every column is
            // required, so a new row needs a value for each numeric and flag setting.
            migrationBuilder.CreateTable(
                name: "Groups",
                columns: table => new
                {
                    ElementGuid = table.Column<Guid>(type: "TEXT", nullable: false),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    Address = table.Column<int>(type: "INTEGER", nullable: false),
                    IsGeneralGroup = table.Column<bool>(type: "INTEGER", nullable: false),
                    GeneralGroupType = table.Column<int>(type: "INTEGER", nullable: false),
                    Type = table.Column<int>(type: "INTEGER", nullable: false),
                    GroupType = table.Column<int>(type: "INTEGER", nullable: false),
                    AutoOnInit = table.Column<int>(type: "INTEGER", nullable: false),
                    Blocked = table.Column<int>(type: "INTEGER", nullable: false),
                    InitOn = table.Column<int>(type: "INTEGER", nullable: false),
                    ResumeStartRestart = table.Column<int>(type: "INTEGER", nullable: false),
                    StopIfNoStart = table.Column<int>(type: "INTEGER", nullable: false),
                    FailureIfAuxFailure = table.Column<bool>(type: "INTEGER", nullable: false),
                    FailureIfReserveFailure = table.Column<bool>(type: "INTEGER", nullable: false),
                    IgnoreReset = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsSoundZone = table.Column<bool>(type: "INTEGER", nullable: false),
                    RestoreAutoOnDoor = table.Column<bool>(type: "INTEGER", nullable: false),
                    SkipStartMsg = table.Column<bool>(type: "INTEGER", nullable: false),
                    StartReserveIfSuccessOff = table.Column<bool>(type: "INTEGER", nullable: false),
                    StopIfStartReserve = table.Column<bool>(type: "INTEGER", nullable: false),
                    StartDelay = table.Column<int>(type: "INTEGER", nullable: false),
                    StartDelay2 = table.Column<int>(type: "INTEGER", nullable: false),
                    StartDelay3 = table.Column<int>(type: "INTEGER", nullable: false),
                    StartStepCount = table.Column<int>(type: "INTEGER", nullable: false),
                    StartStepTime = table.Column<int>(type: "INTEGER", nullable: false),
                    StartSuccessTime = table.Column<int>(type: "INTEGER", nullable: false),
                    StopDelay = table.Column<int>(type: "INTEGER", nullable: false),
                    ParentPanelGuid = table.Column<Guid>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Groups", x => x.ElementGuid);
                    // Deleting the device named in ParentPanelGuid deletes the group. That in turn
                    // deletes its logical element and its rows in GroupAdditionalGroups and
                    // GroupReservGroups, and sets ZoneGuid to null on sections that named it.
                    // Groups with a null ParentPanelGuid are not reached by any device deletion.
                    table.ForeignKey(
                        name: "FK_Groups_Devices_ParentPanelGuid",
                        column: x => x.ParentPanelGuid,
                        principalTable: "Devices",
                        principalColumn: "ElementGuid",
                        onDelete: ReferentialAction.Cascade);
                });

            // A keyboard row sits beside a device row: DeviceGuid is required and, by the unique
            // index created further down, a device can have at most one keyboard row. Keys, LEDs,
            // public LEDs and sections hang off the keyboard through their KeyboardGuid columns.
            migrationBuilder.CreateTable(
                name: "Keyboards",
                columns: table => new
                {
                    ElementGuid = table.Column<Guid>(type: "TEXT", nullable: false),
                    DeviceGuid = table.Column<Guid>(type: "TEXT", nullable: false),
                    CheckConnectRs1 = table.Column<bool>(type: "INTEGER", nullable: false),
                    CheckConnectRs2 = table.Column<bool>(type: "INTEGER", nullable: false),
                    CheckLoopRs = table.Column<bool>(type: "INTEGER", nullable: false),
                    FontSize = table.Column<double>(type: "REAL", nullable: false),
                    Orientation = table.Column<int>(type: "INTEGER", nullable: false),
                    Format = table.Column<uint>(type: "INTEGER", nullable: false),
                    OldConfig = table.Column<string>(type: "TEXT", nullable: true),
                    Name = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Keyboards", x => x.ElementGuid);
                    // Deleting the device deletes this keyboard row, and with it every key, LED,
                    // public LED and section that names it and every AccessKeyKeyboards row; those
                    // rows cascade on into their own link tables.
                    table.ForeignKey(
                        name: "FK_Keyboards_Devices_DeviceGuid",
                        column: x => x.DeviceGuid,
                        principalTable: "Devices",
                        principalColumn: "ElementGuid",
                        onDelete: ReferentialAction.Cascade);
                });

            // Pairs one row of Devices with another row of Devices. Both columns point at the same
            // table, so one device row can stand on either side, and a row pairing a device with
            // itself is not ruled out by any constraint here.
            migrationBuilder.CreateTable(
                name: "PanelShowMsgDevices",
                columns: table => new
                {
                    PanelElementGuid = table.Column<Guid>(type: "TEXT", nullable: false),
                    ShowMsgDevicesElementGuid = table.Column<Guid>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // The composite key blocks duplicate pairs and, leading with PanelElementGuid,
                    // serves lookups from that side; ShowMsgDevicesElementGuid is indexed
                    // separately further down.
                    table.PrimaryKey("PK_PanelShowMsgDevices", x => new { x.PanelElementGuid, x.ShowMsgDevicesElementGuid });
                    // Deleting the device in the first column deletes its link rows here.
                    table.ForeignKey(
                        name: "FK_PanelShowMsgDevices_Devices_PanelElementGuid",
                        column: x => x.PanelElementGuid,
                        principalTable: "Devices",
                        principalColumn: "ElementGuid",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting the device in the second column also deletes the link row, so a
                    // pair disappears when either device goes.
                    table.ForeignKey(
                        name: "FK_PanelShowMsgDevices_Devices_ShowMsgDevicesElementGuid",
                        column: x => x.ShowMsgDevicesElementGuid,
                        principalTable: "Devices",
                        principalColumn: "ElementGuid",
                        onDelete: ReferentialAction.Cascade);
                });

            // Rays are fire zones. Address is nullable: a ray with no address is skipped by the
            // helper's free-address search, which pools ray and group numbers because both share
            // one numbering. Algorithm is a required integer; the zone helper takes B and C as
            // their own cases and treats every other value, A included, by the same default
            // branch.
            migrationBuilder.CreateTable(
                name: "Rays",
                columns: table => new
                {
                    ElementGuid = table.Column<Guid>(type: "TEXT", nullable: false),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    Address = table.Column<int>(type: "INTEGER", nullable: true),
                    ERayType = table.Column<int>(type: "INTEGER", nullable: false),
                    Algorithm = table.Column<int>(type: "INTEGER", nullable: false),
                    Blocked = table.Column<int>(type: "INTEGER", nullable: false),
                    Reask = table.Column<int>(type: "INTEGER", nullable: false),
                    ReaskTime = table.Column<int>(type: "INTEGER", nullable: false),
                    ParentPanelGuid = table.Column<Guid>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Rays", x => x.ElementGuid);
                    // Deleting the device named in ParentPanelGuid deletes the ray; that cascades
                    // to its logical element, its RayExitsDevices rows and its SectionFireZones
                    // rows.
                    table.ForeignKey(
                        name: "FK_Rays_Devices_ParentPanelGuid",
                        column: x => x.ParentPanelGuid,
                        principalTable: "Devices",
                        principalColumn: "ElementGuid",
                        onDelete: ReferentialAction.Cascade);
                });

            // Scripts can name a panel in PanelGuid. The unique index on PanelGuid further down
            // allows at most one script per panel, while SQLite treats NULLs as distinct in a
            // unique index, so any number of scripts may name no panel.
            migrationBuilder.CreateTable(
                name: "Scripts",
                columns: table => new
                {
                    ElementGuid = table.Column<Guid>(type: "TEXT", nullable: false),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    Code = table.Column<string>(type: "TEXT", nullable: true),
                    PanelGuid = table.Column<Guid>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Scripts", x => x.ElementGuid);
                    // Deleting the panel device keeps the script and sets PanelGuid to null.
                    // Example: two panels each with a script; deleting both panels leaves both
                    // scripts with a null PanelGuid, and the unique index accepts the two NULLs.
                    table.ForeignKey(
                        name: "FK_Scripts_Devices_PanelGuid",
                        column: x => x.PanelGuid,
                        principalTable: "Devices",
                        principalColumn: "ElementGuid",
                        onDelete: ReferentialAction.SetNull);
                });

            // ParentPanelGuid is nullable, so a tactic can exist without a panel. Type and
            // GlobalTactic are required integers.
            migrationBuilder.CreateTable(
                name: "Tactics",
                columns: table => new
                {
                    ElementGuid = table.Column<Guid>(type: "TEXT", nullable: false),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    Type = table.Column<int>(type: "INTEGER", nullable: false),
                    GlobalTactic = table.Column<int>(type: "INTEGER", nullable: false),
                    ParentPanelGuid = table.Column<Guid>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Tactics", x => x.ElementGuid);
                    // Deleting the panel device deletes its tactics and, through TacticElements,
                    // their elements. Tactics with a null ParentPanelGuid are not reached by any
                    // device deletion.
                    table.ForeignKey(
                        name: "FK_Tactics_Devices_ParentPanelGuid",
                        column: x => x.ParentPanelGuid,
                        principalTable: "Devices",
                        principalColumn: "ElementGuid",
                        onDelete: ReferentialAction.Cascade);
                });

            // A many-to-many link from Groups to Groups for additional groups. Both columns point
            // into Groups, so a group can appear in either role; which column means which side of
            // the relation follows the names AdditionalGroups and ParentAdditionalGroups.
            migrationBuilder.CreateTable(
                name: "GroupAdditionalGroups",
                columns: table => new
                {
                    AdditionalGroupsElementGuid = table.Column<Guid>(type: "TEXT", nullable: false),
                    ParentAdditionalGroupsElementGuid = table.Column<Guid>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // The composite key forbids duplicate pairs and leads with
                    // AdditionalGroupsElementGuid; lookups from the ParentAdditionalGroups side
                    // use the separate index created further down.
                    table.PrimaryKey("PK_GroupAdditionalGroups", x => new { x.AdditionalGroupsElementGuid, x.ParentAdditionalGroupsElementGuid });
                    // Deleting a group removes each link row in which it is the additional group.
                    table.ForeignKey(
                        name: "FK_GroupAdditionalGroups_Groups_AdditionalGroupsElementGuid",
                        column: x => x.AdditionalGroupsElementGuid,
                        principalTable: "Groups",
                        principalColumn: "ElementGuid",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a group also removes each link row in which it is the parent, so a
                    // deleted group leaves no link on either side.
                    table.ForeignKey(
                        name: "FK_GroupAdditionalGroups_Groups_ParentAdditionalGroupsElementGuid",
                        column: x => x.ParentAdditionalGroupsElementGuid,
                        principalTable: "Groups",
                        principalColumn: "ElementGuid",
                        onDelete: ReferentialAction.Cascade);
                });

            // Same shape as GroupAdditionalGroups but for reserve groups; here the key leads with
            // ParentReservGroupsElementGuid, so the separate index falls on
            // ReservGroupsElementGuid instead.
            migrationBuilder.CreateTable(
                name: "GroupReservGroups",
                columns: table => new
                {
                    ParentReservGroupsElementGuid = table.Column<Guid>(type: "TEXT", nullable: false),
                    ReservGroupsElementGuid = table.Column<Guid>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_GroupReservGroups", x => new { x.ParentReservGroupsElementGuid, x.ReservGroupsElementGuid });
                    // Deleting the parent group removes its reserve links.
                    table.ForeignKey(
                        name: "FK_GroupReservGroups_Groups_ParentReservGroupsElementGuid",
                        column: x => x.ParentReservGroupsElementGuid,
                        principalTable: "Groups",
                        principalColumn: "ElementGuid",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a group that serves as a reserve removes the links that pointed at
                    // it as well.
                    table.ForeignKey(
                        name: "FK_GroupReservGroups_Groups_ReservGroupsElementGuid",
                        column: x => x.ReservGroupsElementGuid,
                        principalTable: "Groups",
                        principalColumn: "ElementGuid",
                        onDelete: ReferentialAction.Cascade);
                });

            // Pairs access keys with keyboards, the Keyboards table rather than Devices.
            migrationBuilder.CreateTable(
                name: "AccessKeyKeyboards",
                columns: table => new
                {
                    AccessKeysElementGuid = table.Column<Guid>(type: "TEXT", nullable: false),
                    KeyboardsElementGuid = table.Column<Guid>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // The key leads with AccessKeysElementGuid, so only KeyboardsElementGuid
                    // receives its own index further down.
                    table.PrimaryKey("PK_AccessKeyKeyboards", x => new { x.AccessKeysElementGuid, x.KeyboardsElementGuid });
                    // Deleting the access key removes its keyboard links.
                    table.ForeignKey(
                        name: "FK_AccessKeyKeyboards_AccessKeys_AccessKeysElementGuid",
                        column: x => x.AccessKeysElementGuid,
                        principalTable: "AccessKeys",
                        principalColumn: "ElementGuid",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting the keyboard removes the links too; since the keyboard itself goes
                    // when its device goes, deleting that device also clears these rows.
                    table.ForeignKey(
                        name: "FK_AccessKeyKeyboards_Keyboards_KeyboardsElementGuid",
                        column: x => x.KeyboardsElementGuid,
                        principalTable: "Keyboards",
                        principalColumn: "ElementGuid",
                        onDelete: ReferentialAction.Cascade);
                });

            // Keys of a keyboard. Action is nullable while Access, Type and ESwitchElement are
            // required. KeyboardGuid is nullable, so a key can exist without a keyboard.
            migrationBuilder.CreateTable(
                name: "Keys",
                columns: table => new
                {
                    ElementGuid = table.Column<Guid>(type: "TEXT", nullable: false),
                    Address = table.Column<int>(type: "INTEGER", nullable: false),
                    Type = table.Column<int>(type: "INTEGER", nullable: false),
                    Action = table.Column<int>(type: "INTEGER", nullable: true),
                    Access = table.Column<int>(type: "INTEGER", nullable: false),
                    ESwitchElement = table.Column<int>(type: "INTEGER", nullable: false),
                    Description = table.Column<string>(type: "TEXT", nullable: true),
                    FontSize = table.Column<double>(type: "REAL", nullable: false),
                    Orientation = table.Column<int>(type: "INTEGER", nullable: false),
                    KeyboardGuid = table.Column<Guid>(type: "TEXT", nullable: true),
                    Name = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Keys", x => x.ElementGuid);
                    // Deleting the keyboard deletes its keys; each deleted key then takes its rows
                    // in AccessKeyKeys, KeyDeviceLogicalElements and KeyZoneLogicalElements.
                    table.ForeignKey(
                        name: "FK_Keys_Keyboards_KeyboardGuid",
                        column: x => x.KeyboardGuid,
                        principalTable: "Keyboards",
                        principalColumn: "ElementGuid",
                        onDelete: ReferentialAction.Cascade);
                });

            // LEDs of a keyboard, shaped like Keys with Mode nullable and Sound required.
            migrationBuilder.CreateTable(
                name: "Leds",
                columns: table => new
                {
                    ElementGuid = table.Column<Guid>(type: "TEXT", nullable: false),
                    Address = table.Column<int>(type: "INTEGER", nullable: false),
                    Mode = table.Column<int>(type: "INTEGER", nullable: true),
                    Sound = table.Column<bool>(type: "INTEGER", nullable: false),
                    ESwitchElement = table.Column<int>(type: "INTEGER", nullable: false),
                    Description = table.Column<string>(type: "TEXT", nullable: true),
                    FontSize = table.Column<double>(type: "REAL", nullable: false),
                    Orientation = table.Column<int>(type: "INTEGER", nullable: false),
                    KeyboardGuid = table.Column<Guid>(type: "TEXT", nullable: true),
                    Name = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Leds", x => x.ElementGuid);
                    // Deleting the keyboard deletes its LEDs, and each LED takes its rows in
                    // LedDeviceLogicalElements and LedZoneLogicalElements.
                    table.ForeignKey(
                        name: "FK_Leds_Keyboards_KeyboardGuid",
                        column: x => x.KeyboardGuid,
                        principalTable: "Keyboards",
                        principalColumn: "ElementGuid",
                        onDelete: ReferentialAction.Cascade);
                });

            // Public LEDs of a keyboard. Type, FailType, Sound and Use are all required.
            migrationBuilder.CreateTable(
                name: "PublicLeds",
                columns: table => new
                {
                    ElementGuid = table.Column<Guid>(type: "TEXT", nullable: false),
                    Address = table.Column<int>(type: "INTEGER", nullable: false),
                    Type = table.Column<int>(type: "INTEGER", nullable: false),
                    FailType = table.Column<int>(type: "INTEGER", nullable: false),
                    Sound = table.Column<bool>(type: "INTEGER", nullable: false),
                    Use = table.Column<bool>(type: "INTEGER", nullable: false),
                    KeyboardGuid = table.Column<Guid>(type: "TEXT", nullable: true),
                    Name = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_PublicLeds", x => x.ElementGuid);
                    // Deleting the keyboard deletes its public LEDs, and with them their
                    // PublicLedDevices rows.
                    table.ForeignKey(
                        name: "FK_PublicLeds_Keyboards_KeyboardGuid",
                        column: x => x.KeyboardGuid,
                        principalTable: "Keyboards",
                        principalColumn: "ElementGuid",
                        onDelete: ReferentialAction.Cascade);
                });

            // Sections belong to a keyboard and may name a group through ZoneGuid; they link to
            // devices and rays through four link tables further down.
            migrationBuilder.CreateTable(
                name: "Sections",
                columns: table => new
                {
                    ElementGuid = table.Column<Guid>(type: "TEXT", nullable: false),
                    Address = table.Column<int>(type: "INTEGER", nullable: false),
                    LeakageSound = table.Column<bool>(type: "INTEGER", nullable: false),
                    Description = table.Column<string>(type: "TEXT", nullable: true),
                    FontSize = table.Column<double>(type: "REAL", nullable: false),
                    Orientation = table.Column<int>(type: "INTEGER", nullable: false),
                    KeyboardGuid = table.Column<Guid>(type: "TEXT", nullable: true),
                    ZoneGuid = table.Column<Guid>(type: "TEXT", nullable: true),
                    Name = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Sections", x => x.ElementGuid);
                    // Deleting the group keeps the section and sets ZoneGuid to null, unlike the
                    // keyboard link next to it, which deletes the section.
                    table.ForeignKey(
                        name: "FK_Sections_Groups_ZoneGuid",
                        column: x => x.ZoneGuid,
                        principalTable: "Groups",
                        principalColumn: "ElementGuid",
                        onDelete: ReferentialAction.SetNull);
                    // Deleting the keyboard deletes the section and so its rows in
                    // SectionDoneOkDevices, SectionDoorDevices, SectionFireZones and
                    // SectionLeakageDevices.
                    table.ForeignKey(
                        name: "FK_Sections_Keyboards_KeyboardGuid",
                        column: x => x.KeyboardGuid,
                        principalTable: "Keyboards",
                        principalColumn: "ElementGuid",
                        onDelete: ReferentialAction.Cascade);
                });

            // The logical element tree. ParentGuid points back into this table; DeviceGuid,
            // RayGuid and GroupGuid are optional references. The unique indexes on RayGuid and
            // GroupGuid allow each ray and each group at most one node, while a device may have
            // several, which is why the helper picks a device's own node as the one whose
            // ZoneElement is null. GroupDevice is a required integer.
            migrationBuilder.CreateTable(
                name: "LogicalElements",
                columns: table => new
                {
                    ElementGuid = table.Column<Guid>(type: "TEXT", nullable: false),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    GroupDevice = table.Column<int>(type: "INTEGER", nullable: false),
                    ParentGuid = table.Column<Guid>(type: "TEXT", nullable: true),
                    DeviceGuid = table.Column<Guid>(type: "TEXT", nullable: true),
                    RayGuid = table.Column<Guid>(type: "TEXT", nullable: true),
                    GroupGuid = table.Column<Guid>(type: "TEXT", nullable: true),
                    AddressString = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogicalElements", x => x.ElementGuid);
                    // Deleting a device deletes every node that names it, and, through ParentGuid,
                    // every node under those.
                    table.ForeignKey(
                        name: "FK_LogicalElements_Devices_DeviceGuid",
                        column: x => x.DeviceGuid,
                        principalTable: "Devices",
                        principalColumn: "ElementGuid",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a group deletes its node, and the ParentGuid cascade then removes
                    // the nodes below it.
                    table.ForeignKey(
                        name: "FK_LogicalElements_Groups_GroupGuid",
                        column: x => x.GroupGuid,
                        principalTable: "Groups",
                        principalColumn: "ElementGuid",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a node deletes its subtree. Example: node A holds B, and B holds C;
                    // deleting A removes B and then C. Each removed node also takes its
                    // TacticElements rows and its rows in the access key, key, LED, Modbus and
                    // public LED link tables.
                    table.ForeignKey(
                        name: "FK_LogicalElements_LogicalElements_ParentGuid",
                        column: x => x.ParentGuid,
                        principalTable: "LogicalElements",
                        principalColumn: "ElementGuid",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a ray deletes its node and, by the cascade above, the subtree under
                    // that node.
                    table.ForeignKey(
                        name: "FK_LogicalElements_Rays_RayGuid",
                        column: x => x.RayGuid,
                        principalTable: "Rays",
                        principalColumn: "ElementGuid",
                        onDelete: ReferentialAction.Cascade);
                });

            // Pairs devices with rays; both columns are required and form the key.
            migrationBuilder.CreateTable(
                name: "RayExitsDevices",
                columns: table => new
                {
                    ExitsDevicesElementGuid = table.Column<Guid>(type: "TEXT", nullable: false),
                    ExitsRaysElementGuid = table.Column<Guid>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // The key leads with ExitsDevicesElementGuid, so only ExitsRaysElementGuid
                    // receives its own index further down.
                    table.PrimaryKey("PK_RayExitsDevices", x => new { x.ExitsDevicesElementGuid, x.ExitsRaysElementGuid });
                    // Deleting the device removes its links to rays.
                    table.ForeignKey(
                        name: "FK_RayExitsDevices_Devices_ExitsDevicesElementGuid",
                        column: x => x.ExitsDevicesElementGuid,
                        principalTable: "Devices",
                        principalColumn: "ElementGuid",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting the ray, or the panel device that owns it, removes its links too.
                    table.ForeignKey(
                        name: "FK_RayExitsDevices_Rays_ExitsRaysElementGuid",
                        column: x => x.ExitsRaysElementGuid,
                        principalTable: "Rays",
                        principalColumn: "ElementGuid",
                        onDelete: ReferentialAction.Cascade);
                });

            // Pairs access keys with keyboard keys.
            migrationBuilder.CreateTable(
                name: "AccessKeyKeys",
                columns: table => new
                {
                    AccessKeysElementGuid = table.Column<Guid>(type: "TEXT", nullable: false),
                    KeysElementGuid = table.Column<Guid>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // Leading with AccessKeysElementGuid, the key serves lookups by access key;
                    // KeysElementGuid gets its own index further down.
                    table.PrimaryKey("PK_AccessKeyKeys", x => new { x.AccessKeysElementGuid, x.KeysElementGuid });
                    // Deleting the access key removes its key links.
                    table.ForeignKey(
                        name: "FK_AccessKeyKeys_AccessKeys_AccessKeysElementGuid",
                        column: x => x.AccessKeysElementGuid,
                        principalTable: "AccessKeys",
                        principalColumn: "ElementGuid",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting the key, or the keyboard above it, removes the links as well.
                    table.ForeignKey(
                        name: "FK_AccessKeyKeys_Keys_KeysElementGuid",
                        column: x => x.KeysElementGuid,
                        principalTable: "Keys",
                        principalColumn: "ElementGuid",
                        onDelete: ReferentialAction.Cascade);
                });

            // Pairs devices with sections; note the section column is named Section2ElementGuid
            // here, so queries must use each table's own column name.
            migrationBuilder.CreateTable(
                name: "SectionDoneOkDevices",
                columns: table => new
                {
                    DoneOkDevicesElementGuid = table.Column<Guid>(type: "TEXT", nullable: false),
                    Section2ElementGuid = table.Column<Guid>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // The key leads with DoneOkDevicesElementGuid, so Section2ElementGuid is
                    // indexed separately further down.
                    table.PrimaryKey("PK_SectionDoneOkDevices", x => new { x.DoneOkDevicesElementGuid, x.Section2ElementGuid });
                    // Deleting the device removes its link rows.
                    table.ForeignKey(
                        name: "FK_SectionDoneOkDevices_Devices_DoneOkDevicesElementGuid",
                        column: x => x.DoneOkDevicesElementGuid,
                        principalTable: "Devices",
                        principalColumn: "ElementGuid",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting the section removes its link rows as well.
                    table.ForeignKey(
                        name: "FK_SectionDoneOkDevices_Sections_Section2ElementGuid",
                        column: x => x.Section2ElementGuid,
                        principalTable: "Sections",
                        principalColumn: "ElementGuid",
                        onDelete: ReferentialAction.Cascade);
                });

            // Pairs devices with sections, here through a column named SectionElementGuid.
            migrationBuilder.CreateTable(
                name: "SectionDoorDevices",
                columns: table => new
                {
                    DoorDevicesElementGuid = table.Column<Guid>(type: "TEXT", nullable: false),
                    SectionElementGuid = table.Column<Guid>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // The key leads with DoorDevicesElementGuid; SectionElementGuid has its own
                    // index further down.
                    table.PrimaryKey("PK_SectionDoorDevices", x => new { x.DoorDevicesElementGuid, x.SectionElementGuid });
                    // Deleting the device removes its link rows.
                    table.ForeignKey(
                        name: "FK_SectionDoorDevices_Devices_DoorDevicesElementGuid",
                        column: x => x.DoorDevicesElementGuid,
                        principalTable: "Devices",
                        principalColumn: "ElementGuid",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting the section, or the keyboard above it, removes them as well.
                    table.ForeignKey(
                        name: "FK_SectionDoorDevices_Sections_SectionElementGuid",
                        column: x => x.SectionElementGuid,
                        principalTable: "Sections",
                        principalColumn: "ElementGuid",
                        onDelete: ReferentialAction.Cascade);
                });

            // Pairs rays, the fire zones, with sections.
            migrationBuilder.CreateTable(
                name: "SectionFireZones",
                columns: table => new
                {
                    FireZonesElementGuid = table.Column<Guid>(type: "TEXT", nullable: false),
                    SectionElementGuid = table.Column<Guid>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // The key leads with FireZonesElementGuid; SectionElementGuid has its own
                    // index further down.
                    table.PrimaryKey("PK_SectionFireZones", x => new { x.FireZonesElementGuid, x.SectionElementGuid });
                    // Deleting the ray, or the panel device that owns it, removes its section
                    // links.
                    table.ForeignKey(
                        name: "FK_SectionFireZones_Rays_FireZonesElementGuid",
                        column: x => x.FireZonesElementGuid,
                        principalTable: "Rays",
                        principalColumn: "ElementGuid",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting the section removes its ray links as well.
                    table.ForeignKey(
                        name: "FK_SectionFireZones_Sections_SectionElementGuid",
                        column: x => x.SectionElementGuid,
                        principalTable: "Sections",
                        principalColumn: "ElementGuid",
                        onDelete: ReferentialAction.Cascade);
                });

            // Pairs devices with sections, here through a column named Section1ElementGuid.
            migrationBuilder.CreateTable(
                name: "SectionLeakageDevices",
                columns: table => new
                {
                    LeakageDevicesElementGuid = table.Column<Guid>(type: "TEXT", nullable: false),
                    Section1ElementGuid = table.Column<Guid>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // The key leads with LeakageDevicesElementGuid; Section1ElementGuid has its
                    // own index further down.
                    table.PrimaryKey("PK_SectionLeakageDevices", x => new { x.LeakageDevicesElementGuid, x.Section1ElementGuid });
                    // Deleting the device removes its link rows.
                    table.ForeignKey(
                        name: "FK_SectionLeakageDevices_Devices_LeakageDevicesElementGuid",
                        column: x => x.LeakageDevicesElementGuid,
                        principalTable: "Devices",
                        principalColumn: "ElementGuid",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting the section removes its link rows as well.
                    table.ForeignKey(
                        name: "FK_SectionLeakageDevices_Sections_Section1ElementGuid",
                        column: x => x.Section1ElementGuid,
                        principalTable: "Sections",
                        principalColumn: "ElementGuid",
                        onDelete: ReferentialAction.Cascade);
                });

            // Pairs access keys with logical elements. This table and AccessKeyZoneLogicalElements
            // both point into LogicalElements, so only the choice of table keeps the two roles
            // apart; the schema does not check whether a node is a device node or a zone node.
            migrationBuilder.CreateTable(
                name: "AccessKeyDeviceLogicalElements",
                columns: table => new
                {
                    AccessKeyElementGuid = table.Column<Guid>(type: "TEXT", nullable: false),
                    DeviceLogicalElementsElementGuid = table.Column<Guid>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // The key leads with AccessKeyElementGuid; DeviceLogicalElementsElementGuid
                    // has its own index further down.
                    table.PrimaryKey("PK_AccessKeyDeviceLogicalElements", x => new { x.AccessKeyElementGuid, x.DeviceLogicalElementsElementGuid });
                    // Deleting the access key removes these links.
                    table.ForeignKey(
                        name: "FK_AccessKeyDeviceLogicalElements_AccessKeys_AccessKeyElementGuid",
                        column: x => x.AccessKeyElementGuid,
                        principalTable: "AccessKeys",
                        principalColumn: "ElementGuid",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting the node, or any node above it, removes these links as well.
                    table.ForeignKey(
                        name: "FK_AccessKeyDeviceLogicalElements_LogicalElements_DeviceLogicalElementsElementGuid",
                        column: x => x.DeviceLogicalElementsElementGuid,
                        principalTable: "LogicalElements",
                        principalColumn: "ElementGuid",
                        onDelete: ReferentialAction.Cascade);
                });

            // The second access key link into LogicalElements, with its access key column named
            // AccessKey1ElementGuid.
            migrationBuilder.CreateTable(
                name: "AccessKeyZoneLogicalElements",
                columns: table => new
                {
                    AccessKey1ElementGuid = table.Column<Guid>(type: "TEXT", nullable: false),
                    ZoneLogicalElementsElementGuid = table.Column<Guid>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // The key leads with AccessKey1ElementGuid; the node column is indexed
                    // separately further down.
                    table.PrimaryKey("PK_AccessKeyZoneLogicalElements", x => new { x.AccessKey1ElementGuid, x.ZoneLogicalElementsElementGuid });
                    // Deleting the access key removes these links.
                    table.ForeignKey(
                        name: "FK_AccessKeyZoneLogicalElements_AccessKeys_AccessKey1ElementGuid",
                        column: x => x.AccessKey1ElementGuid,
                        principalTable: "AccessKeys",
                        principalColumn: "ElementGuid",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting the node removes them as well.
                    table.ForeignKey(
                        name: "FK_AccessKeyZoneLogicalElements_LogicalElements_ZoneLogicalElementsElementGuid",
                        column: x => x.ZoneLogicalElementsElementGuid,
                        principalTable: "LogicalElements",
                        principalColumn: "ElementGuid",
                        onDelete: ReferentialAction.Cascade);
                });

            // Pairs keyboard keys with logical elements; unlike the zone table next to it, the key
            // leads with the node column here.
            migrationBuilder.CreateTable(
                name: "KeyDeviceLogicalElements",
                columns: table => new
                {
                    DeviceLogicalElementsElementGuid = table.Column<Guid>(type: "TEXT", nullable: false),
                    KeyElementGuid = table.Column<Guid>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // Because the key leads with DeviceLogicalElementsElementGuid, it is
                    // KeyElementGuid that receives the separate index.
                    table.PrimaryKey("PK_KeyDeviceLogicalElements", x => new { x.DeviceLogicalElementsElementGuid, x.KeyElementGuid });
                    // Deleting the key removes these links.
                    table.ForeignKey(
                        name: "FK_KeyDeviceLogicalElements_Keys_KeyElementGuid",
                        column: x => x.KeyElementGuid,
                        principalTable: "Keys",
                        principalColumn: "ElementGuid",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting the node removes them as well.
                    table.ForeignKey(
                        name: "FK_KeyDeviceLogicalElements_LogicalElements_DeviceLogicalElementsElementGuid",
                        column: x => x.DeviceLogicalElementsElementGuid,
                        principalTable: "LogicalElements",
                        principalColumn: "ElementGuid",
                        onDelete: ReferentialAction.Cascade);
                });

            // The second key link into LogicalElements, with its key column named Key1ElementGuid;
            // here the key leads with that column.
            migrationBuilder.CreateTable(
                name: "KeyZoneLogicalElements",
                columns: table => new
                {
                    Key1ElementGuid = table.Column<Guid>(type: "TEXT", nullable: false),
                    ZoneLogicalElementsElementGuid = table.Column<Guid>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // The key leads with Key1ElementGuid, so the node column receives the separate
                    // index.
                    table.PrimaryKey("PK_KeyZoneLogicalElements", x => new { x.Key1ElementGuid, x.ZoneLogicalElementsElementGuid });
                    // Deleting the key removes these links.
                    table.ForeignKey(
                        name: "FK_KeyZoneLogicalElements_Keys_Key1ElementGuid",
                        column: x => x.Key1ElementGuid,
                        principalTable: "Keys",
                        principalColumn: "ElementGuid",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting the node removes them as well.
                    table.ForeignKey(
                        name: "FK_KeyZoneLogicalElements_LogicalElements_ZoneLogicalElementsElementGuid",
                        column: x => x.ZoneLogicalElementsElementGuid,
                        principalTable: "LogicalElements",
                        principalColumn: "ElementGuid",
                        onDelete: ReferentialAction.Cascade);
                });

            // Pairs LEDs with logical elements; the key leads with the node column.
            migrationBuilder.CreateTable(
                name: "LedDeviceLogicalElements",
                columns: table => new
                {
                    DeviceLogicalElementsElementGuid = table.Column<Guid>(type: "TEXT", nullable: false),
                    LedElementGuid = table.Column<Guid>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // Because the key leads with DeviceLogicalElementsElementGuid, LedElementGuid
                    // is indexed separately.
                    table.PrimaryKey("PK_LedDeviceLogicalElements", x => new { x.DeviceLogicalElementsElementGuid, x.LedElementGuid });
                    // Deleting the LED removes these links.
                    table.ForeignKey(
                        name: "FK_LedDeviceLogicalElements_Leds_LedElementGuid",
                        column: x => x.LedElementGuid,
                        principalTable: "Leds",
                        principalColumn: "ElementGuid",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting the node removes them as well.
                    table.ForeignKey(
                        name: "FK_LedDeviceLogicalElements_LogicalElements_DeviceLogicalElementsElementGuid",
                        column: x => x.DeviceLogicalElementsElementGuid,
                        principalTable: "LogicalElements",
                        principalColumn: "ElementGuid",
                        onDelete: ReferentialAction.Cascade);
                });

            // The second LED link into LogicalElements, with its LED column named Led1ElementGuid.
            migrationBuilder.CreateTable(
                name: "LedZoneLogicalElements",
                columns: table => new
                {
                    Led1ElementGuid = table.Column<Guid>(type: "TEXT", nullable: false),
                    ZoneLogicalElementsElementGuid = table.Column<Guid>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // The key leads with Led1ElementGuid, so the node column gets the separate
                    // index.
                    table.PrimaryKey("PK_LedZoneLogicalElements", x => new { x.Led1ElementGuid, x.ZoneLogicalElementsElementGuid });
                    // Deleting the LED removes these links.
                    table.ForeignKey(
                        name: "FK_LedZoneLogicalElements_Leds_Led1ElementGuid",
                        column: x => x.Led1ElementGuid,
                        principalTable: "Leds",
                        principalColumn: "ElementGuid",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting the node removes them as well.
                    table.ForeignKey(
                        name: "FK_LedZoneLogicalElements_LogicalElements_ZoneLogicalElementsElementGuid",
                        column: x => x.ZoneLogicalElementsElementGuid,
                        principalTable: "LogicalElements",
                        principalColumn: "ElementGuid",
                        onDelete: ReferentialAction.Cascade);
                });

            // Pairs a row of Devices with logical elements; ModbusElementGuid points into Devices,
            // not into a table of its own.
            migrationBuilder.CreateTable(
                name: "ModbusLogicalElements",
                columns: table => new
                {
                    ModbusElementGuid = table.Column<Guid>(type: "TEXT", nullable: false),
                    ModbusLogicalElementsElementGuid = table.Column<Guid>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // The key leads with ModbusElementGuid; the node column is indexed separately
                    // further down.
                    table.PrimaryKey("PK_ModbusLogicalElements", x => new { x.ModbusElementGuid, x.ModbusLogicalElementsElementGuid });
                    // Deleting the device removes these links.
                    table.ForeignKey(
                        name: "FK_ModbusLogicalElements_Devices_ModbusElementGuid",
                        column: x => x.ModbusElementGuid,
                        principalTable: "Devices",
                        principalColumn: "ElementGuid",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting the node removes them as well.
                    table.ForeignKey(
                        name: "FK_ModbusLogicalElements_LogicalElements_ModbusLogicalElementsElementGuid",
                        column: x => x.ModbusLogicalElementsElementGuid,
                        principalTable: "LogicalElements",
                        principalColumn: "ElementGuid",
                        onDelete: ReferentialAction.Cascade);
                });

            // Pairs public LEDs with logical elements: despite its name, DevicesElementGuid points
            // into LogicalElements, not Devices.
            migrationBuilder.CreateTable(
                name: "PublicLedDevices",
                columns: table => new
                {
                    DevicesElementGuid = table.Column<Guid>(type: "TEXT", nullable: false),
                    PublicLedElementGuid = table.Column<Guid>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // The key leads with DevicesElementGuid, so PublicLedElementGuid is indexed
                    // separately.
                    table.PrimaryKey("PK_PublicLedDevices", x => new { x.DevicesElementGuid, x.PublicLedElementGuid });
                    // Deleting the node removes these links.
                    table.ForeignKey(
                        name: "FK_PublicLedDevices_LogicalElements_DevicesElementGuid",
                        column: x => x.DevicesElementGuid,
                        principalTable: "LogicalElements",
                        principalColumn: "ElementGuid",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting the public LED, or its keyboard, removes them as well.
                    table.ForeignKey(
                        name: "FK_PublicLedDevices_PublicLeds_PublicLedElementGuid",
                        column: x => x.PublicLedElementGuid,
                        principalTable: "PublicLeds",
                        principalColumn: "ElementGuid",
                        onDelete: ReferentialAction.Cascade);
                });

            // Elements of a tactic, each naming at most one logical element. TacticGuid and
            // LogicalElementGuid are both nullable; Type is required.
            migrationBuilder.CreateTable(
                name: "TacticElements",
                columns: table => new
                {
                    ElementGuid = table.Column<Guid>(type: "TEXT", nullable: false),
                    Type = table.Column<int>(type: "INTEGER", nullable: false),
                    TacticGuid = table.Column<Guid>(type: "TEXT", nullable: true),
                    LogicalElementGuid = table.Column<Guid>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    // Own ElementGuid key, so the same tactic and node can be paired by more than
                    // one element row, unlike the link tables, whose composite keys forbid
                    // repeats.
                    table.PrimaryKey("PK_TacticElements", x => x.ElementGuid);
                    // Deleting the logical element deletes the tactic elements that name it.
                    table.ForeignKey(
                        name: "FK_TacticElements_LogicalElements_LogicalElementGuid",
                        column: x => x.LogicalElementGuid,
                        principalTable: "LogicalElements",
                        principalColumn: "ElementGuid",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting the tactic deletes its elements; with the Tactics cascade above,
                    // deleting a panel device reaches them too.
                    table.ForeignKey(
                        name: "FK_TacticElements_Tactics_TacticGuid",
                        column: x => x.TacticGuid,
                        principalTable: "Tactics",
                        principalColumn: "ElementGuid",
                        onDelete: ReferentialAction.Cascade);
                });

            // The link tables' keys already cover lookups by their leading column, so from here on
            // each gets an index on its other column only; when a node is deleted, this one lets
            // its link rows be found without a full scan.
            migrationBuilder.CreateIndex(
                name: "IX_AccessKeyDeviceLogicalElements_DeviceLogicalElementsElementGuid",
                table: "AccessKeyDeviceLogicalElements",
                column: "DeviceLogicalElementsElementGuid");

            migrationBuilder.CreateIndex(
                name: "IX_AccessKeyKeyboards_KeyboardsElementGuid",
                table: "AccessKeyKeyboards",
                column: "KeyboardsElementGuid");

            migrationBuilder.CreateIndex(
                name: "IX_AccessKeyKeys_KeysElementGuid",
                table: "AccessKeyKeys",
                column: "KeysElementGuid");

            migrationBuilder.CreateIndex(
                name: "IX_AccessKeyPanels_PanelsElementGuid",
                table: "AccessKeyPanels",
                column: "PanelsElementGuid");

            migrationBuilder.CreateIndex(
                name: "IX_AccessKeyZoneLogicalElements_ZoneLogicalElementsElementGuid",
                table: "AccessKeyZoneLogicalElements",
                column: "ZoneLogicalElementsElementGuid");

            // Indexes the description tree's parent column, used when a description's children are
            // looked up or removed by the cascade.
            migrationBuilder.CreateIndex(
                name: "IX_Descriptions_ParentGuid",
                table: "Descriptions",
                column: "ParentGuid");

            // Lets the SetNull on description deletion find the devices that point at it.
            migrationBuilder.CreateIndex(
                name: "IX_Devices_DescriptionGuid",
                table: "Devices",
                column: "DescriptionGuid");

            // Indexes the device tree, used to find a device's children and by the ParentGuid
            // cascade.
            migrationBuilder.CreateIndex(
                name: "IX_Devices_ParentGuid",
                table: "Devices",
                column: "ParentGuid");

            // Indexes the second path into Devices, so rows that name a device in ParentPanelGuid
            // are found without a scan.
            migrationBuilder.CreateIndex(
                name: "IX_Devices_ParentPanelGuid",
                table: "Devices",
                column: "ParentPanelGuid");

            // Lets the SetNull on settings deletion find the devices that point at the row.
            migrationBuilder.CreateIndex(
                name: "IX_Devices_SettingGuid",
                table: "Devices",
                column: "SettingGuid");

            // Covers lookups from the parent side of the additional groups link.
            migrationBuilder.CreateIndex(
                name: "IX_GroupAdditionalGroups_ParentAdditionalGroupsElementGuid",
                table: "GroupAdditionalGroups",
                column: "ParentAdditionalGroupsElementGuid");

            // Covers lookups from the reserve side of the reserve groups link.
            migrationBuilder.CreateIndex(
                name: "IX_GroupReservGroups_ReservGroupsElementGuid",
                table: "GroupReservGroups",
                column: "ReservGroupsElementGuid");

            // Indexes groups by their panel, used when a panel's groups are listed or removed by
            // the cascade.
            migrationBuilder.CreateIndex(
                name: "IX_Groups_ParentPanelGuid",
                table: "Groups",
                column: "ParentPanelGuid");

            // Unique: a second keyboard row for the same device fails on insert or update, which
            // keeps keyboards one per device.
            migrationBuilder.CreateIndex(
                name: "IX_Keyboards_DeviceGuid",
                table: "Keyboards",
                column: "DeviceGuid",
                unique: true);

            // KeyElementGuid is the second key column in KeyDeviceLogicalElements, hence its
            // separate index.
            migrationBuilder.CreateIndex(
                name: "IX_KeyDeviceLogicalElements_KeyElementGuid",
                table: "KeyDeviceLogicalElements",
                column: "KeyElementGuid");

            // Indexes keys by keyboard, used when a keyboard's keys are listed or removed by the
            // cascade.
            migrationBuilder.CreateIndex(
                name: "IX_Keys_KeyboardGuid",
                table: "Keys",
                column: "KeyboardGuid");

            // Covers lookups of KeyZoneLogicalElements from the node side.
            migrationBuilder.CreateIndex(
                name: "IX_KeyZoneLogicalElements_ZoneLogicalElementsElementGuid",
                table: "KeyZoneLogicalElements",
                column: "ZoneLogicalElementsElementGuid");

            // LedElementGuid is the second key column in LedDeviceLogicalElements, hence its
            // separate index.
            migrationBuilder.CreateIndex(
                name: "IX_LedDeviceLogicalElements_LedElementGuid",
                table: "LedDeviceLogicalElements",
                column: "LedElementGuid");

            // Indexes LEDs by keyboard.
            migrationBuilder.CreateIndex(
                name: "IX_Leds_KeyboardGuid",
                table: "Leds",
                column: "KeyboardGuid");

            // Covers lookups of LedZoneLogicalElements from the node side.
            migrationBuilder.CreateIndex(
                name: "IX_LedZoneLogicalElements_ZoneLogicalElementsElementGuid",
                table: "LedZoneLogicalElements",
                column: "ZoneLogicalElementsElementGuid");

            // Not unique, so one device may have several logical nodes.
            migrationBuilder.CreateIndex(
                name: "IX_LogicalElements_DeviceGuid",
                table: "LogicalElements",
                column: "DeviceGuid");

            // Unique: a second node for the same group is refused, while any number of nodes can
            // leave GroupGuid null, since SQLite treats NULLs as distinct here.
            migrationBuilder.CreateIndex(
                name: "IX_LogicalElements_GroupGuid",
                table: "LogicalElements",
                column: "GroupGuid",
                unique: true);

            // Indexes the node tree, used to find children and by the ParentGuid cascade.
            migrationBuilder.CreateIndex(
                name: "IX_LogicalElements_ParentGuid",
                table: "LogicalElements",
                column: "ParentGuid");

            // Unique in the same way as GroupGuid: one node at most per ray, and any number of
            // nodes without a ray.
            migrationBuilder.CreateIndex(
                name: "IX_LogicalElements_RayGuid",
                table: "LogicalElements",
                column: "RayGuid",
                unique: true);

            // Covers lookups of ModbusLogicalElements from the node side.
            migrationBuilder.CreateIndex(
                name: "IX_ModbusLogicalElements_ModbusLogicalElementsElementGuid",
                table: "ModbusLogicalElements",
                column: "ModbusLogicalElementsElementGuid");

            // Covers lookups of PanelShowMsgDevices from its second device column.
            migrationBuilder.CreateIndex(
                name: "IX_PanelShowMsgDevices_ShowMsgDevicesElementGuid",
                table: "PanelShowMsgDevices",
                column: "ShowMsgDevicesElementGuid");

            // PublicLedElementGuid is the second key column in PublicLedDevices, hence its
            // separate index.
            migrationBuilder.CreateIndex(
                name: "IX_PublicLedDevices_PublicLedElementGuid",
                table: "PublicLedDevices",
                column: "PublicLedElementGuid");

            // Indexes public LEDs by keyboard.
            migrationBuilder.CreateIndex(
                name: "IX_PublicLeds_KeyboardGuid",
                table: "PublicLeds",
                column: "KeyboardGuid");

            // Covers lookups of RayExitsDevices from the ray side.
            migrationBuilder.CreateIndex(
                name: "IX_RayExitsDevices_ExitsRaysElementGuid",
                table: "RayExitsDevices",
                column: "ExitsRaysElementGuid");

            // Indexes rays by their panel, used when a panel's fire zones are listed or removed by
            // the cascade.
            migrationBuilder.CreateIndex(
                name: "IX_Rays_ParentPanelGuid",
                table: "Rays",
                column: "ParentPanelGuid");

            // Unique, so a second script for the same panel is refused; scripts whose PanelGuid is
            // null, including those orphaned by a panel deletion, do not clash with one another.
            migrationBuilder.CreateIndex(
                name: "IX_Scripts_PanelGuid",
                table: "Scripts",
                column: "PanelGuid",
                unique: true);

            // Covers SectionDoneOkDevices from the section side, through its Section2ElementGuid
            // column.
            migrationBuilder.CreateIndex(
                name: "IX_SectionDoneOkDevices_Section2ElementGuid",
                table: "SectionDoneOkDevices",
                column: "Section2ElementGuid");

            // Covers SectionDoorDevices from the section side.
            migrationBuilder.CreateIndex(
                name: "IX_SectionDoorDevices_SectionElementGuid",
                table: "SectionDoorDevices",
                column: "SectionElementGuid");

            // Covers SectionFireZones from the section side.
            migrationBuilder.CreateIndex(
                name: "IX_SectionFireZones_SectionElementGuid",
                table: "SectionFireZones",
                column: "SectionElementGuid");

            // Covers SectionLeakageDevices from the section side, through its Section1ElementGuid
            // column.
            migrationBuilder.CreateIndex(
                name: "IX_SectionLeakageDevices_Section1ElementGuid",
                table: "SectionLeakageDevices",
                column: "Section1ElementGuid");

            // Indexes sections by keyboard, used by the keyboard cascade.
            migrationBuilder.CreateIndex(
                name: "IX_Sections_KeyboardGuid",
                table: "Sections",
                column: "KeyboardGuid");

            // Lets the SetNull on group deletion find the sections that name the group.
            migrationBuilder.CreateIndex(
                name: "IX_Sections_ZoneGuid",
                table: "Sections",
                column: "ZoneGuid");

            // Indexes tactic elements by node, used when a node's deletion cascades to them.
            migrationBuilder.CreateIndex(
                name: "IX_TacticElements_LogicalElementGuid",
                table: "TacticElements",
                column: "LogicalElementGuid");

            // Indexes tactic elements by tactic, used to list a tactic's elements and by the
            // tactic cascade.
            migrationBuilder.CreateIndex(
                name: "IX_TacticElements_TacticGuid",
                table: "TacticElements",
                column: "TacticGuid");

            // Indexes tactics by panel, the last index Up creates.
            migrationBuilder.CreateIndex(
                name: "IX_Tactics_ParentPanelGuid",
                table: "Tactics",
                column: "ParentPanelGuid");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Down starts with the tables nothing else references: every link table, Scripts and
            // TacticElements, so each later drop finds no table still pointing at it.
            migrationBuilder.DropTable(
                name: "AccessKeyDeviceLogicalElements");

            migrationBuilder.DropTable(
                name: "AccessKeyKeyboards");

            migrationBuilder.DropTable(
                name: "AccessKeyKeys");

            migrationBuilder.DropTable(
                name: "AccessKeyPanels");

            migrationBuilder.DropTable(
                name: "AccessKeyZoneLogicalElements");

            migrationBuilder.DropTable(
                name: "GroupAdditionalGroups");

            migrationBuilder.DropTable(
                name: "GroupReservGroups");

            migrationBuilder.DropTable(
                name: "KeyDeviceLogicalElements");

            migrationBuilder.DropTable(
                name: "KeyZoneLogicalElements");

            migrationBuilder.DropTable(
                name: "LedDeviceLogicalElements");

            migrationBuilder.DropTable(
                name: "LedZoneLogicalElements");

            migrationBuilder.DropTable(
                name: "ModbusLogicalElements");

            migrationBuilder.DropTable(
                name: "PanelShowMsgDevices");

            migrationBuilder.DropTable(
                name: "PublicLedDevices");

            migrationBuilder.DropTable(
                name: "RayExitsDevices");

            // Scripts reference only Devices and nothing references Scripts, so it can go among
            // the link tables.
            migrationBuilder.DropTable(
                name: "Scripts");

            migrationBuilder.DropTable(
                name: "SectionDoneOkDevices");

            migrationBuilder.DropTable(
                name: "SectionDoorDevices");

            migrationBuilder.DropTable(
                name: "SectionFireZones");

            migrationBuilder.DropTable(
                name: "SectionLeakageDevices");

            // TacticElements goes before LogicalElements and Tactics, the two tables it points at.
            migrationBuilder.DropTable(
                name: "TacticElements");

            // AccessKeys can go only now, after all five of its link tables are gone.
            migrationBuilder.DropTable(
                name: "AccessKeys");

            // Keys, Leds and PublicLeds go once their link tables are gone and before Keyboards,
            // which they point at.
            migrationBuilder.DropTable(
                name: "Keys");

            migrationBuilder.DropTable(
                name: "Leds");

            migrationBuilder.DropTable(
                name: "PublicLeds");

            // Sections goes after its four link tables and before Keyboards and Groups, which it
            // references.
            migrationBuilder.DropTable(
                name: "Sections");

            // LogicalElements goes after every table that points at it, and before Devices, Groups
            // and Rays, which it points at.
            migrationBuilder.DropTable(
                name: "LogicalElements");

            // Tactics goes after TacticElements and before Devices.
            migrationBuilder.DropTable(
                name: "Tactics");

            // Keyboards goes after Keys, Leds, PublicLeds, Sections and AccessKeyKeyboards, the
            // tables that reference it.
            migrationBuilder.DropTable(
                name: "Keyboards");

            // Groups and Rays go once nodes, sections and their link tables no longer reference
            // them.
            migrationBuilder.DropTable(
                name: "Groups");

            migrationBuilder.DropTable(
                name: "Rays");

            // Devices is referenced by almost every table, so it is dropped only after all of
            // them.
            migrationBuilder.DropTable(
                name: "Devices");

            // Descriptions and GeneralSettings go last because Devices pointed at them;
            // Descriptions' reference to itself does not hold up its own drop.
            migrationBuilder.DropTable(
                name: "Descriptions");

            migrationBuilder.DropTable(
                name: "GeneralSettings");
        }
    }
}
