using System.Configuration;
using System.Windows;

namespace Solridex.Editor.TelerikEx.Properties
{
    /// <summary>
    /// The editor's per-user settings: where the section properties dialog was last closed.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        [UserScopedSetting]
        public Point? SectionPropertiesDialogPosition
        {
            get => (Point?)this[nameof(SectionPropertiesDialogPosition)];
            set => this[nameof(SectionPropertiesDialogPosition)] = value;
        }
    }
}
