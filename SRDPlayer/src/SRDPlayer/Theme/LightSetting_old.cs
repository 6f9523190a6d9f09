using System;

namespace SRDPlayer.Theme
{
    /// <summary>
    /// A light of the old theme save data (ThemeSetting_old.lightSettings). The migration to the
    /// current data reads nothing from it.
    /// </summary>
    [Serializable]
    public class LightSetting_old
    {
    }
}
