// Stands in for the Lorvalor platform library Lorvalor.Platform.Configuration.

using System;
using System.IO;
using Lorvalor.Platform.Configuration.Settings.Platform.V2;
using Lorvalor.Platform.Configuration.Settings.Serialization;
using Newtonsoft.Json;

namespace Lorvalor.Platform.Configuration.Settings
{
    /// <summary>
    /// Holds the platform settings of this process and loads or saves them; a null file path means
    /// the machine's default settings file.
    /// </summary>
    public class SettingsManager
    {
        private static readonly string _defaultFilePath = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
            "Lorvalor", "Platform", "settings.json");

        public static SettingsManager Instance { get; } = new SettingsManager();

        private SettingsManager()
        {
        }

        public PlatformSettings PlatformSettings { get; private set; }

        /// <summary>
        /// Loads from filePath, or from fallbackFilePath when that fails; returns false and leaves
        /// PlatformSettings unchanged when neither file could be read.
        /// </summary>
        public bool LoadPlatformSettings(string filePath, string fallbackFilePath)
        {
            var settings = TryRead(filePath ?? _defaultFilePath)
                ?? (fallbackFilePath != null ? TryRead(fallbackFilePath) : null);
            if (settings == null)
                return false;

            PlatformSettings = settings;
            return true;
        }

        public void InitPlatformSettings()
        {
            PlatformSettings = new PlatformSettingsV2();
        }

        public bool SavePlatformSettings(string filePath)
        {
            if (PlatformSettings == null)
                return false;

            try
            {
                PlatformSettingsSerializer.Write(PlatformSettings, filePath ?? _defaultFilePath);
                return true;
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                return false;
            }
        }

        private static PlatformSettings TryRead(string filePath)
        {
            try
            {
                return PlatformSettingsSerializer.Read(filePath);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is JsonException)
            {
                return null;
            }
        }
    }
}
