/*
 * Holds the configurator's user-scoped settings in one shared instance: a string for each stored
 * layout, the theme name and an upgrade flag. Each property reads and writes the
 * ApplicationSettingsBase indexer under its own name. The values therefore live in the per-user
 * settings store and persist only once Save is called on that instance.
 */
using System.Configuration;

namespace TallaRen.Vesta.Configurator.Properties
{
    /// <summary>
    /// User settings: the stored layouts of the sections and the main window, and the theme.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized marks this same instance as synchronized, so access to its indexer is
        /// locked; the cast holds because the instance passed in is the one returned.
        /// </summary>
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        /// <summary>
        /// Every string property here follows one pattern: user scope, so each Windows user keeps a
        /// separate value, and an empty-string default, which the getter returns until something is
        /// assigned.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string RootLayout
        {
            // The stored key is the property name via nameof, so renaming a property also renames
            // its key, and values saved under the old name would no longer be read.
            get => (string)this[nameof(RootLayout)];
            set => this[nameof(RootLayout)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string Theme
        {
            get => (string)this[nameof(Theme)];
            set => this[nameof(Theme)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string DeviceGridLayout
        {
            get => (string)this[nameof(DeviceGridLayout)];
            set => this[nameof(DeviceGridLayout)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string EntryGridLayout
        {
            get => (string)this[nameof(EntryGridLayout)];
            set => this[nameof(EntryGridLayout)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string ExitGridLayout
        {
            get => (string)this[nameof(ExitGridLayout)];
            set => this[nameof(ExitGridLayout)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string RayGridLayout
        {
            get => (string)this[nameof(RayGridLayout)];
            set => this[nameof(RayGridLayout)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string GroupGridLayout
        {
            get => (string)this[nameof(GroupGridLayout)];
            set => this[nameof(GroupGridLayout)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string TacticGridLayout
        {
            get => (string)this[nameof(TacticGridLayout)];
            set => this[nameof(TacticGridLayout)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string GlobalTacticLayout
        {
            get => (string)this[nameof(GlobalTacticLayout)];
            set => this[nameof(GlobalTacticLayout)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string KeyboardGridLayout
        {
            get => (string)this[nameof(KeyboardGridLayout)];
            set => this[nameof(KeyboardGridLayout)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string GeneralLayout
        {
            get => (string)this[nameof(GeneralLayout)];
            set => this[nameof(GeneralLayout)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string AccessKeyLayout
        {
            get => (string)this[nameof(AccessKeyLayout)];
            set => this[nameof(AccessKeyLayout)] = value;
        }

        /// <summary>
        /// Defaults to true, so a store with no saved value for this key reads as true; the getter
        /// casts the indexer's value straight to bool.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool UpgradeRequired
        {
            get => (bool)this[nameof(UpgradeRequired)];
            set => this[nameof(UpgradeRequired)] = value;
        }
    }
}
