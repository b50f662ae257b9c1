/*
 * Reads and writes integer, string and boolean settings in the Windows registry under a shared
 * static basePath, in either the machine-wide or the current-user hive. Each Get/Set call maps the
 * scope to a root key, opens the subkey basePath + path through GetKey (creating it for writes),
 * handles one value, then closes the key. Booleans are stored as DWORD 0 or 1 through the integer
 * methods. A missing key gives the caller's default, and exceptions from reading or writing a
 * value are shown in a message box instead of being thrown.
 */
using Microsoft.Win32;
using System;
using System.Windows;

namespace SiCommonPortalController
{
    public static class SiCPortalRegistryHelper
    {
        public enum SiERegistryScope
        {
            System = 0,
            User = 1
        }

        /// <summary>
        /// Prefixed to every path by plain concatenation with no separator inserted, so basePath
        /// "A" and path "B" open "AB"; DeleteConfigKey uses it alone as the parent key.
        /// </summary>
        public static string basePath;

        public static int GetConfigInt(SiERegistryScope scope, string path, string name, int defaultValue)
        {
            // Opens read-only and never creates, so a missing key returns defaultValue; a present
            // value must be a DWORD, since the result is unboxed to int.
            var rk = GetKey(ConvertScopeToRegistryKey(scope), basePath + path, false, false);
            if (rk != null)
            {
                var res = (int)GetValue(rk, name, defaultValue);
                rk.Close();
                return res;
            }
            return defaultValue;
        }

        public static void SetConfigInt(SiERegistryScope scope, string path, string name, int value)
        {
            // Opens with write access and creates any missing part of the path before writing.
            var rk = GetKey(ConvertScopeToRegistryKey(scope), basePath + path, true, true);
            if (rk != null)
            {
                SetValue(rk, name, value, RegistryValueKind.DWord);
                rk.Close();
            }
        }

        public static string GetConfigString(SiERegistryScope scope, string path, string name, string defaultValue)
        {
            var rk = GetKey(ConvertScopeToRegistryKey(scope), basePath + path, false, false);
            if (rk != null)
            {
                var res = (string)GetValue(rk, name, defaultValue);
                rk.Close();
                return res;
            }
            return defaultValue;
        }

        public static void SetConfigString(SiERegistryScope scope, string path, string name, string value)
        {
            var rk = GetKey(ConvertScopeToRegistryKey(scope), basePath + path, true, true);
            if (rk != null)
            {
                SetValue(rk, name, value, RegistryValueKind.String);
                rk.Close();
            }
        }

        public static bool GetConfigBool(SiERegistryScope scope, string path, string name, bool defaultValue)
        {
            int intDefaultValue = (defaultValue) ? 1 : 0;
            // Only a stored 1 reads as true, so a stored 2 gives false; a missing value returns
            // the default mapped to 1 or 0 and back.
            return GetConfigInt(scope, path, name, intDefaultValue) == 1;
        }

        public static void SetConfigBool(SiERegistryScope scope, string path, string name, bool value)
        {
            int intValue = (value) ? 1 : 0;
            SetConfigInt(scope, path, name, intValue);
        }

        private static RegistryKey ConvertScopeToRegistryKey(SiERegistryScope scope)
        {
            switch (scope)
            {
                case SiERegistryScope.System:
                {
                    return Registry.LocalMachine;
                }
                case SiERegistryScope.User:
                {
                    return Registry.CurrentUser;
                }
            }
            // Any value other than the two enum members yields null.
            return null;
        }

        public static void DeleteConfigKey(string key)
        {
            // Always the current-user hive at basePath itself, whatever the scope;
            // throwOnMissingSubKey false makes deleting an absent key a no-op.
            var rk = GetKey(Registry.CurrentUser, basePath, true, false);
            if (rk != null)
            {
                rk.DeleteSubKeyTree(key, false);
                rk.Close();
            }
        }

        private static object GetValue(RegistryKey rk, string name, object defaultValue, RegistryValueOptions options = RegistryValueOptions.None)
        {
            if (rk == null) return null;

            // Gives defaultValue both when the value is absent and when reading throws, the latter
            // after a message box.
            object res = defaultValue;
            try
            {
                res = rk.GetValue(name, defaultValue, options);
            }
            catch (Exception)
            {
                MessageBox.Show("Registry: GetValue " + name + " failed.");
            }

            return res;
        }

        private static void SetValue(RegistryKey rk, string name, object value, RegistryValueKind valueKind)
        {
            if (rk == null) return;
            try
            {
                rk.SetValue(name, value, valueKind);
            }
            catch (Exception)
            {
                MessageBox.Show("Registry: SetValue " + name + " failed.");
            }
        }

        private static RegistryKey GetKey(RegistryKey baseKey, string path, bool writeAccess, bool createIfNotExists)
        {
            // Tries the whole path in one open first; only if that fails does it walk the segments
            // split on '/', opening each under the previous one and creating missing ones when
            // createIfNotExists is set.
            var key = baseKey.OpenSubKey(path, writeAccess);
            if (key != null) return key;
            var splitted = path.Split('/');
            var parentKey = baseKey;
            foreach (var subKey in splitted)
            {
                key = parentKey.OpenSubKey(subKey, writeAccess);
                if ((key == null) & createIfNotExists)
                {
                    key = CreateKey(parentKey, subKey, writeAccess);
                }

                // Each intermediate key is closed once its child is tried, but never the caller's
                // root key; a segment that can't be opened or created returns null.
                if (parentKey != baseKey) parentKey.Close();
                if (key == null) return null;
                parentKey = key;
            }
            return key;
        }

        private static RegistryKey CreateKey(RegistryKey baseKey, string path, bool writeAccess)
        {
            var splitted = path.Split('/');
            var currentKey = baseKey;
            foreach (var subKey in splitted)
            {
                var rkSubKey = currentKey.OpenSubKey(subKey, writeAccess);
                if (rkSubKey == null)
                {
                    rkSubKey = currentKey.CreateSubKey(subKey, writeAccess ? RegistryKeyPermissionCheck.ReadWriteSubTree : RegistryKeyPermissionCheck.Default);
                }
                if (rkSubKey == null) return null;
                currentKey = rkSubKey;
            }
            return currentKey;
        }
    }
}
