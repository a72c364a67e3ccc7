/*
 * Reads the data folder path from a fixed settings key in HKLM, opened through RegistryHelper, and
 * throws rather than return an empty path.
 */
using System;
using Microsoft.Win32;
using Enterprise.Common.Helpers;

namespace InterceptorContext.Containers
{
    public class InterceptorDataPathProvider
    {
        private readonly string _dataFolderSettingRegistryPath;

        /// <summary>
        /// Конструктор.
        /// </summary>
        public InterceptorDataPathProvider()
        {
            const string DaldarioSettingsKeyPath = @"SOFTWARE\Daldario Lab\Daldario Security for Microsoft Exchange Server";
            _dataFolderSettingRegistryPath = DaldarioSettingsKeyPath;
        }

        /// <summary>
        /// Получить клиентский путь к папке с данными.
        /// </summary>
        /// <returns>Клиентский путь к данным.</returns>
        public string GetDataFolderPath()
        {
            // The using block disposes the key on both the return and the throw path.
            using (var dataFolderKey = RegistryHelper.OpenSubKeyInHklm32(_dataFolderSettingRegistryPath, false))
            {
                string dataFolderPath = string.Empty;
                // A missing key leaves the path empty.
                if (dataFolderKey != null)
                {
                    // A missing value also defaults to empty; ToString turns a value of any stored
                    // type into a string.
                    dataFolderPath = dataFolderKey.GetValue("DataFolderPath", string.Empty).ToString();    
                }

                // Both a missing key and an empty value end here, so callers get either a
                // non-empty path or an InvalidOperationException.
                if (String.IsNullOrEmpty(dataFolderPath))
                {
                    throw new InvalidOperationException("Data folder path not found in registry");
                }

                return dataFolderPath;
            }
        }
    }
}
