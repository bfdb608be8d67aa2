using System;
using Microsoft.Win32;

namespace DradeVik.Tplus.Utils
{
    /// <summary>
    /// Reads and writes single values of the registry (Microsoft.Win32.Registry; Mono keeps a
    /// registry of its own in files). The *TachoUser members work on the program's key of the
    /// current user, HKEY_CURRENT_USER\Software\DradeVik\TachoPlus.
    /// </summary>
    public static class RegistryUtils
    {
        public const string TachoUserKey = @"Software\DradeVik\TachoPlus";

        /// <summary>
        /// Returns the stored value as the registry keeps it (string, int for a DWORD, ...), or
        /// defaultValue when the key or the value is missing.
        /// </summary>
        public static object ReadValue(RegistryRootKeys rootKey, string subKey, string name, object defaultValue)
        {
            using (RegistryKey key = GetRoot(rootKey).OpenSubKey(subKey, false))
            {
                if (key == null)
                    return defaultValue;
                return key.GetValue(name, defaultValue);
            }
        }

        /// <summary>
        /// Creates the key when it is missing. With isStringValue the value is stored as text;
        /// otherwise the registry picks the kind from the value's type (an int becomes a DWORD).
        /// </summary>
        public static void WriteValue(RegistryRootKeys rootKey, string subKey, string name, object value, bool isStringValue)
        {
            using (RegistryKey key = GetRoot(rootKey).CreateSubKey(subKey))
            {
                if (isStringValue)
                    key.SetValue(name, Convert.ToString(value), RegistryValueKind.String);
                else
                    key.SetValue(name, value);
            }
        }

        /// <summary>
        /// A missing key or value is not an error.
        /// </summary>
        public static void DeleteValue(RegistryRootKeys rootKey, string subKey, string name)
        {
            using (RegistryKey key = GetRoot(rootKey).OpenSubKey(subKey, true))
            {
                if (key != null)
                    key.DeleteValue(name, false);
            }
        }

        public static object ReadValueTachoUser(string name, object defaultValue)
        {
            return ReadValue(RegistryRootKeys.HKEY_CURRENT_USER, TachoUserKey, name, defaultValue);
        }

        public static void WriteValueTachoUser(string name, object value)
        {
            WriteValue(RegistryRootKeys.HKEY_CURRENT_USER, TachoUserKey, name, value, false);
        }

        /// <summary>
        /// A bool is stored as its text ("True"/"False"); a stored value that is no bool gives
        /// defaultValue.
        /// </summary>
        public static bool ReadBoolTachoUser(string name, bool defaultValue)
        {
            object value = ReadValueTachoUser(name, defaultValue);
            bool result;
            if (value is bool)
                return (bool)value;
            if (value is int)
                return (int)value != 0;
            return bool.TryParse(Convert.ToString(value), out result) ? result : defaultValue;
        }

        private static RegistryKey GetRoot(RegistryRootKeys rootKey)
        {
            switch (rootKey)
            {
                case RegistryRootKeys.HKEY_CLASSES_ROOT: return Registry.ClassesRoot;
                case RegistryRootKeys.HKEY_CURRENT_CONFIG: return Registry.CurrentConfig;
                case RegistryRootKeys.HKEY_CURRENT_USER: return Registry.CurrentUser;
                case RegistryRootKeys.HKEY_DYN_DATA: return Registry.DynData;
                case RegistryRootKeys.HKEY_LOCAL_MACHINE: return Registry.LocalMachine;
                case RegistryRootKeys.HKEY_PERFORMANCE_DATA: return Registry.PerformanceData;
                case RegistryRootKeys.HKEY_USERS: return Registry.Users;
                default: throw new ArgumentOutOfRangeException(nameof(rootKey), rootKey, null);
            }
        }
    }
}
