using System.Configuration;

namespace DORDARIO.DzIMAGE.DzImageViewer
{
    /// <summary>
    /// User settings of the printed page; the host program may turn the icons off.
    /// </summary>
    public sealed class UserSettings : ApplicationSettingsBase
    {
        public static UserSettings Default { get; } = (UserSettings)Synchronized(new UserSettings());

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool ShowCameraModelIcon
        {
            get { return (bool)this["ShowCameraModelIcon"]; }
            set { this["ShowCameraModelIcon"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool ShowCaptureModeIcon
        {
            get { return (bool)this["ShowCaptureModeIcon"]; }
            set { this["ShowCaptureModeIcon"] = value; }
        }
    }
}
