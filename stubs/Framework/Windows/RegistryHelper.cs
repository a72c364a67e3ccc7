// Stand-in for the maker's framework library over the Windows registry: a plain stand-in, with keys as folders and values as files.
using System;
using System.IO;

namespace Enterprise.Common.Helpers
{
    public static class RegistryHelper
    {
        static RegistryHelper()
        {
            RootFolderPath = Path.Combine(Path.GetTempPath(), "registry");
        }

        /// <summary>
        /// The folder that holds the keys; HKLM's 32-bit view is its HKLM32 folder.
        /// </summary>
        public static string RootFolderPath { get; set; }

        /// <summary>
        /// SOFTWARE\A\B is the folder &lt;root&gt;/HKLM32/SOFTWARE/A/B; null where it is missing.
        /// </summary>
        public static RegistryFolderKey OpenSubKeyInHklm32(string subKeyPath, bool writable)
        {
            string folderPath = Path.Combine(RootFolderPath, "HKLM32", Path.Combine(subKeyPath.Split('\\')));
            return Directory.Exists(folderPath) ? new RegistryFolderKey(folderPath) : null;
        }
    }

    public sealed class RegistryFolderKey : IDisposable
    {
        private readonly string _folderPath;

        public RegistryFolderKey(string folderPath)
        {
            _folderPath = folderPath;
        }

        /// <summary>
        /// The text of the file named as the value, or defaultValue where there is none.
        /// </summary>
        public object GetValue(string name, object defaultValue)
        {
            string valuePath = Path.Combine(_folderPath, name);
            return File.Exists(valuePath) ? File.ReadAllText(valuePath) : defaultValue;
        }

        public void Dispose()
        {
        }
    }
}
