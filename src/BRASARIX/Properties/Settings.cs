using System.Configuration;

namespace BRASARIX.Properties
{
    /// <summary>
    /// The user's settings, kept from one start to the next.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        /// <summary>
        /// The index that StartupHelper.GetCategoryName turns into the language of the texts.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int Language
        {
            get { return (int)this["Language"]; }
            set { this["Language"] = value; }
        }

        /// <summary>
        /// The employee code that Remember me keeps; empty when none is kept.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string RememberMe
        {
            get { return (string)this["RememberMe"]; }
            set { this["RememberMe"] = value; }
        }
    }
}
