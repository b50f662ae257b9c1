/*
 * Stores integer and string settings under a fixed base path in the current user's registry hive,
 * and deletes subtrees beneath that path. Each public accessor puts _basePath in front of the
 * caller's path, opens the key through GetKey, reads or writes through GetValue or SetValue, and
 * closes the key before returning. Readers open the key read-only and never create it, so a
 * missing key gives back the caller's default. Writers ask for write access and create any missing
 * segments. GetValue and SetValue swallow read and write failures, so a caller sees either the
 * default or a write that was silently dropped.
 */
using Microsoft.Win32;
using System;

namespace TorsaZo
{
    public static class LanreLixRegistryHelper
    {
        // Reads int (Registry.CurrentUser), returns defaultValue if the key does not exist
        public static int GetConfigInt(string path, string name, int defaultValue)
        {
            string path2 = _basePath + path;
            RegistryKey rk = LanreLixRegistryHelper.GetKey(Registry.CurrentUser, path2, false, false);
            if (rk != null)
            {
                // The unboxing cast needs a DWORD value, and a value of another registry type
                // makes it throw. A name that is absent returns the boxed defaultValue instead.
                int value = (int)LanreLixRegistryHelper.GetValue(rk, name, defaultValue);
                rk.Close();
                return value;
            }
            else
            {
                return defaultValue;
            }
        }

        // Writes int (Registry.CurrentUser)
        public static void SetConfigInt(string path, string name, int value)
        {
            string path2 = _basePath + path;
            RegistryKey rk = LanreLixRegistryHelper.GetKey(Registry.CurrentUser, path2, true, true);
            if (rk != null)
            {
                // SetValue swallows any exception from the write, so a denied write leaves the old
                // value in place and gives the caller no signal.
                LanreLixRegistryHelper.SetValue(rk, name, value, RegistryValueKind.DWord);
                rk.Close();
            }
        }

        // Liest string (Registry.CurrentUser), liefert null im Fehlerfall
        public static string GetConfigString(string path, string name, string defaultValue)
        {
            string path2 = _basePath + path;
            RegistryKey rk = LanreLixRegistryHelper.GetKey(Registry.CurrentUser, path2, false, false);
            if (rk != null)
            {
                string value = (string)LanreLixRegistryHelper.GetValue(rk, name, defaultValue);
                rk.Close();
                return value;
            }
            else
            {
                return defaultValue;
            }
        }

        // Schreibt string (Registry.CurrentUser)
        public static void SetConfigString(string path, string name, string value)
        {
            string path2 = _basePath + path;
            RegistryKey rk = LanreLixRegistryHelper.GetKey(Registry.CurrentUser, path2, true, true);
            if (rk != null)
            {
                LanreLixRegistryHelper.SetValue(rk, name, value, RegistryValueKind.String);
                rk.Close();
            }
        }

        public static void DeleteConfigKey(string key)
        {
            // The base key is opened with write access but is not created, so if it does not exist
            // the call does nothing. The false argument to DeleteSubKeyTree also turns a missing
            // subtree into a no-op.
            RegistryKey baseRk = LanreLixRegistryHelper.GetKey(Registry.CurrentUser, _basePath, true, false);
            if (baseRk != null)
            {
                baseRk.DeleteSubKeyTree(key, false);
                baseRk.Close();
            }
        }

        private static object GetValue(RegistryKey rk, string name, object defaultValue, RegistryValueOptions options = RegistryValueOptions.None)
        {
            if (rk == null)
            {
                return null;
            }
            // Because value starts out as defaultValue, a swallowed exception still returns the
            // default rather than null.
            object value = defaultValue;
            try
            {
                value = rk.GetValue(name, defaultValue, options);
            }
            catch (Exception) // eigentlich: System.Security.SecurityException bzw. System.UnauthorizedAccessException, aber wenn wir irgendwas nicht lesen duerfen wollte niemand in unsere statischen Konstruktoren und wir sind dann tot.
            {
            }
            return value;
        }

        private static void SetValue(RegistryKey rk, string name, object value, RegistryValueKind valueKind)
        {
            if (rk == null)
            {
                return;
            }
            try
            {
                rk.SetValue(name, value, valueKind);
            }
            catch (Exception) // eigentlich: System.Security.SecurityException bzw. System.UnauthorizedAccessException, aber wenn wir irgendwas nicht lesen duerfen wollte niemand in unsere statischen Konstruktoren und wir sind dann tot.
            {
            }
        }

        private static RegistryKey GetKey(RegistryKey baseKey, string path, bool writeAccess, bool createIfNotExists)
        {
            // The whole path is tried in one call first, and only when that fails is it walked
            // segment by segment below.
            RegistryKey rk = baseKey.OpenSubKey(path, writeAccess);
            if (rk != null)
            {
                return rk;
            }

            // The base path adds its own segments to the split: "//" plus "A/B" gives "//A/B",
            // which splits into "", "", "A" and "B".
            String[] subPathSlash = path.Split('/');

            RegistryKey parent = baseKey;
            foreach (String subPath in subPathSlash)
            {
                rk = parent.OpenSubKey(subPath, writeAccess);
                if (rk == null && createIfNotExists)
                {
                    // Only a single segment is passed here, so the split inside CreateKey yields
                    // one element.
                    rk = LanreLixRegistryHelper.CreateKey(parent, subPath, writeAccess);
                }
                if (rk == null)
                {
                    // Intermediate keys are closed as soon as the next one is obtained or the walk
                    // stops. baseKey belongs to the caller and is never closed here.
                    if (parent != baseKey) parent.Close();
                    return rk;
                }
                if (parent != baseKey) parent.Close();
                parent = rk;
            }
            return rk;
        }

        private static RegistryKey CreateKey(RegistryKey baseKey, string path, bool writeAccess)
        {
            String[] subPathSlash = path.Split('/');

            RegistryKey parent = baseKey;
            foreach (String subPath in subPathSlash)
            {
                RegistryKey rk = parent.OpenSubKey(subPath, writeAccess);
                if (rk == null)
                {
                    rk = parent.CreateSubKey(subPath, writeAccess ?
                        RegistryKeyPermissionCheck.ReadWriteSubTree : RegistryKeyPermissionCheck.Default);
                }
                if (rk == null)
                {
                    return null;
                }
                parent = rk;
            }
            return parent;
        }

        static readonly String _basePath = "//";
    }
}
