using System;
using Lorvalor.Platform.Setup.Model.State;
using Lorvalor.Platform.Configuration.Settings;

namespace Lorvalor.Platform.Setup.Model
{
    internal static class PlatformSettingsHelper
    {
        /// <summary>
        /// Returns false on any exception, including the null checks in SaveAppState, so callers
        /// lose the reason for the failure.
        /// </summary>
        public static bool TrySaveAppState(AppState state)
        {
            try
            {
                return SaveAppState(state);
            }
            catch(Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Copies the state into the shared platform settings and then persists them. Throws if
        /// state is null or if any required connection value is missing.
        /// </summary>
        public static bool SaveAppState(AppState state)
        {
            if (state == null)
                throw new ArgumentNullException("state");
            
            AppState.UpdatePlatformSettings(state, SettingsManager.Instance.PlatformSettings);
            return SettingsManager.Instance.SavePlatformSettings(null);
        }

        internal static AppState CreateAppState()
        {
            // Settings are only initialised when loading fails and nothing is loaded yet, so an
            // existing in-memory instance is kept.
            if (!SettingsManager.Instance.LoadPlatformSettings(null, null) && SettingsManager.Instance.PlatformSettings == null)
                SettingsManager.Instance.InitPlatformSettings();

            return AppState.FromPlatformSettings(SettingsManager.Instance.PlatformSettings);
        }
    }
}
