/*
 * Reads and writes integer and string settings under HKEY_LOCAL_MACHINE or HKEY_CURRENT_USER,
 * below either a product path or a shared common path built from CompanyKey and ProductKey. Reads
 * go through two in-memory dictionaries keyed by an MD5 digest of scope, path and name, and writes
 * update the registry and then the cache. GetKey opens the key one '/'-separated segment at a time
 * and creates missing segments when writing. Errors while reading or writing a value are
 * swallowed, so callers get defaults rather than exceptions. Both keys must be set before any
 * access, and setting CompanyKey needs the configuration manager instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;

namespace SiConfiguration
{
	/// <summary>
	/// Helper class to access the windows registry, either to read or write to it.
	/// </summary>
	public static class SiCRegistryHelper
	{
		#region static methods, properties and variables

		public enum SiERegistryScope
		{
			System,
			User
		}

		/// <summary>
		/// The path to the main registry key where we save all our inLab Software settings to.
		/// 
		/// Set it to 'Evvovik' if your software is from Evvovik or to Siemens if your software is from Siemens.
		/// </summary>
		public static string CompanyKey
		{
			get
			{
				return _companyKey;
			}

			set
			{
				// Both paths are rebuilt from the current ProductKey, so the two keys may be set
				// in either order but both must be set before any read; with company "A" and
				// product "B" the product path is "Software/A/CADCAM/B/Settings/".
				_companyKey = value;
				_productPath = string.Format("Software/{0}/CADCAM/{1}/Settings/", CompanyKey, ProductKey);
				_commonPath = string.Format("Software/{0}/CADCAM/Common/Settings/", CompanyKey);
				// This also sets the configuration manager's Company, so its instance must already
				// exist; one particular company name, matched case-insensitively through ToUpper,
				// is replaced by a fixed display name.
				SiCConfigurationManagerBase.Instance.Company = (value.ToUpper() == "EVVOVIK DENTAL SYSTEMS") ? "Valtara Evvovik" : value;
			}
		}

		/// <summary>
		/// The path to the second registry key where we save all our inLab Software settings to.
		/// 
		/// Set it to the product name.
		/// </summary>
		public static string ProductKey
		{
			get
			{
				return _productKey;
			}

			set
			{
				// Only the product path depends on this key; the common path is rebuilt only so
				// that it stays in step with CompanyKey.
				_productKey = value;
				_productPath = string.Format("Software/{0}/CADCAM/{1}/Settings/", CompanyKey, ProductKey);
				_commonPath = string.Format("Software/{0}/CADCAM/Common/Settings/", CompanyKey);
			}
		}

		/// <summary>
		/// Read an integer setting from the registry
		/// </summary>
		/// <param name="scope">The setting scope (system wide or per user).</param>
		/// <param name="path">The path to the value.</param>
		/// <param name="name">The name of the value.</param>
		/// <param name="defaultValue">The default value for the setting.</param>
		/// <returns>The value from the registry.</returns>
		public static int GetConfigInt(SiERegistryScope scope, string path, string name, int defaultValue, bool useCache = true, bool useCommonPath = false)
		{
			int value = defaultValue;

			var subPath = useCommonPath ? _commonPath : _productPath;

			if (useCache)
			{
				// The cache key includes the chosen base path, so the same path read from the
				// common and the product location keeps separate cache entries.
				if (GetCachedInt(scope, subPath + path, name, ref value))
				{
					return value;
				}
			}

			// The key is opened read-only and nothing is created; if it is missing, the default is
			// kept.
			var rk = GetKey(ConvertScopeToRegistryKey(scope), subPath + path, false, false);

			if (rk != null)
			{
				// GetValue returns defaultValue when the value name is absent, and a result that
				// is not an int falls back to the default.
				value = (GetValue(rk, name, defaultValue) as int?) ?? defaultValue;
				rk.Close();
			}

			// The result is cached even when it is only the default, so later cached reads skip
			// the registry until SetConfigInt runs or a read passes useCache false.
			SetCachedInt(scope, subPath + path, name, value);

			return value;
		}

		/// <summary>
		/// Write an integer setting to the registry
		/// </summary>
		/// <param name="scope">The setting scope (system wide or per user).</param>
		/// <param name="path">The path to the value.</param>
		/// <param name="name">The name of the value.</param>
		/// <param name="value">The value to write.</param>
		public static void SetConfigInt(SiERegistryScope scope, string path, string name, int value, bool useCommonPath = false)
		{
			var subPath = useCommonPath ? _commonPath : _productPath;

			// The key is opened with write access, and every missing segment of the path is
			// created.
			var rk = GetKey(ConvertScopeToRegistryKey(scope), subPath + path, true, true);

			if (rk != null)
			{
				SetValue(rk, name, value, RegistryValueKind.DWord);
				rk.Close();
			}

			// The cache is updated even when the key could not be opened or the write failed,
			// since SetValue ignores errors.
			SetCachedInt(scope, subPath + path, name, value);
		}

		/// <summary>
		/// Read an string setting from the registry
		/// </summary>
		/// <param name="scope">The setting scope (system wide or per user).</param>
		/// <param name="path">The path to the value.</param>
		/// <param name="name">The name of the value.</param>
		/// <param name="defaultValue">The default value for the setting.</param>
		/// <returns>The value from the registry.</returns>
		public static string GetConfigString(SiERegistryScope scope, string path, string name, string defaultValue, bool useCache = true, bool useCommonPath = false)
		{
			string value = defaultValue;

			var subPath = useCommonPath ? _commonPath : _productPath;

			if (useCache)
			{
				if (GetCachedString(scope, subPath + path, name, ref value))
				{
					return value;
				}
			}

			var rk = GetKey(ConvertScopeToRegistryKey(scope), subPath + path, false, false);

			if (rk != null)
			{
				// A missing value yields defaultValue, which may be null.
				value = (string)GetValue(rk, name, defaultValue);
				rk.Close();
			}

			// As in the integer variant, defaults and nulls are cached too.
			SetCachedString(scope, subPath + path, name, value);

			return value;
		}

		/// <summary>
		/// Write an string setting to the registry
		/// </summary>
		/// <param name="scope">The setting scope (system wide or per user).</param>
		/// <param name="path">The path to the value.</param>
		/// <param name="name">The name of the value.</param>
		/// <param name="value">The value to write.</param>
		public static void SetConfigString(SiERegistryScope scope, string path, string name, string value, bool useCommonPath = false)
		{
			var subPath = useCommonPath ? _commonPath : _productPath;

			var rk = GetKey(ConvertScopeToRegistryKey(scope), subPath + path, true, true);

			if (rk != null)
			{
				SetValue(rk, name, value, RegistryValueKind.String);
				rk.Close();
			}

			// The cache takes the new value whether or not the registry write succeeded.
			SetCachedString(scope, subPath + path, name, value);
		}

		/// <summary>
		/// Queries a given registry key whether it contains any values
		/// </summary>
		/// <param name="scope">System or user</param>
		/// <param name="path">Sub path of the registry key</param>
		/// <returns>True if the registry key contains any values, false otherwise</returns>
		public static bool HasRegistryKeyAnyValue(SiERegistryScope scope, string path, bool useCommonPath = false)
		{
			var subPath = useCommonPath ? _commonPath : _productPath;
			bool retval = false;

			var rk = GetKey(ConvertScopeToRegistryKey(scope), subPath + path, false, false);

			// A missing key, or a key that has subkeys but no values, gives false.
			if (rk != null)
			{
				// Check if the registry key has any non-default values
				if (rk.ValueCount > 0)
				{
					retval = true;
				}
				rk.Close();
			}

			return retval;
		}

		/// <summary>
		/// Queries a given registry key whether any of its values, apart from the excluded ones, equals the compare value
		/// </summary>
		/// <param name="scope">System or user</param>
		/// <param name="path">Sub path of the registry key</param>
		/// <returns>True if any value equals the compare value, false otherwise</returns>
		public static bool HasRegistryKeyAnySetValues(SiERegistryScope scope, string path, int compareValue, string[] excludedKeyNames, bool useCommonPath = false)
		{
			var subPath = useCommonPath ? _commonPath : _productPath;
			bool retval = false;

			var rk = GetKey(ConvertScopeToRegistryKey(scope), subPath + path, false, false);

			if (rk != null)
			{
				var valueNames = rk.GetValueNames();

				foreach (string valueName in valueNames)
				{
					// Names listed in excludedKeyNames are skipped, and that array must not be
					// null.
					if (excludedKeyNames.Contains(valueName))
						continue;

					// Each value is read through the configuration manager's user Usability
					// section with a default of 1 rather than from rk, and any single match sets
					// the result to true.
					var value = SiCConfigurationManagerBase.Instance.GetConfigInt(SiEConfigScope.User, SiEConfigSection.Usability, valueName, 1, true);

					if (value == compareValue)
					{
						retval = true;
					}
				}
				rk.Close();
			}

			return retval;
		}

		/// <summary>
		/// Tries to read the cached value
		/// </summary>
		/// <param name="scope">The setting scope (system wide or per user).</param>
		/// <param name="path">The path to the value.</param>
		/// <param name="name">The name of the value.</param>
		/// <param name="value">Gets the cached value.</param>
		private static bool GetCachedInt(SiERegistryScope scope, string path, string name, ref int value)
		{
			var key = GetKeyForValue(scope, path, name);
			if (_intValCache.ContainsKey(key))
			{
				value = _intValCache[key];
				return true;
			}

			return false;
		}

		/// <summary>
		/// Caches a value
		/// </summary>
		/// <param name="scope">The setting scope (system wide or per user).</param>
		/// <param name="path">The path to the value.</param>
		/// <param name="name">The name of the value.</param>
		private static void SetCachedInt(SiERegistryScope scope, string path, string name, int value)
		{
			var key = GetKeyForValue(scope, path, name);
			// Removing and then adding replaces any earlier value, which keeps one entry per
			// scope, path and name.
			if (_intValCache.ContainsKey(key))
			{
				_intValCache.Remove(key);
			}

			if (!_intValCache.ContainsKey(key))
			{
				_intValCache.Add(key, value);
			}
		}

		/// <summary>
		/// Cache to save results for querying registry values
		/// </summary>
		private static Dictionary<string, int> _intValCache = new Dictionary<string, int>();

		/// <summary>
		/// Tries to read the cached value
		/// </summary>
		/// <param name="scope">The setting scope (system wide or per user).</param>
		/// <param name="path">The path to the value.</param>
		/// <param name="name">The name of the value.</param>
		/// <param name="value">Gets the cached value.</param>
		private static bool GetCachedString(SiERegistryScope scope, string path, string name, ref string value)
		{
			var key = GetKeyForValue(scope, path, name);
			if (_stringValCache.ContainsKey(key))
			{
				value = _stringValCache[key];
				return true;
			}

			return false;
		}

		/// <summary>
		/// Caches a value
		/// </summary>
		/// <param name="scope">The setting scope (system wide or per user).</param>
		/// <param name="path">The path to the value.</param>
		/// <param name="name">The name of the value.</param>
		private static void SetCachedString(SiERegistryScope scope, string path, string name, string value)
		{
			var key = GetKeyForValue(scope, path, name);
			if (_stringValCache.ContainsKey(key))
			{
				_stringValCache.Remove(key);
			}

			if (!_stringValCache.ContainsKey(key))
			{
				_stringValCache.Add(key, value);
			}
		}

		/// <summary>
		/// Cache to save results for querying registry values
		/// </summary>
		private static Dictionary<string, string> _stringValCache = new Dictionary<string, string>();

		private static string GetKeyForValue(SiERegistryScope scope, string path, string name)
		{
			// The scope number, path and name are joined and then hashed, so User with path
			// "Main/" and name "X" gives the digest of "1Main/X".
			return SiCMD5Helper.GetMd5Hash(((int)scope) + path + name);
		}

		/// <summary>
		/// Deletes a key from the registry
		/// </summary>
		/// <param name="scope">The setting scope to be deleted (system wide or per user).</param>
		/// <param name="key">The key path to be deleted.</param>
		public static void DeleteConfigKey(SiERegistryScope scope, string key, bool useCommonPath = false)
		{
			var sourceSubPath = string.Empty;
			var keyToBeDeleted = key;

			var subPath = useCommonPath ? _commonPath : _productPath;

			// For a key such as "A/B/C", the parent path becomes "A/B/" and only "C" is deleted
			// together with its subtree; a key without '/' is deleted directly below the base
			// path.
			if (key.Contains("/"))
			{
				var index = key.LastIndexOfAny(new[] { '/' });
				sourceSubPath = key.Substring(0, index + 1);
				keyToBeDeleted = key.Substring(index + 1);
			}

			// The parent is opened for writing but never created, so a missing parent leaves
			// nothing to delete.
			var parent = GetKey(ConvertScopeToRegistryKey(scope), string.Format("{0}{1}", subPath, sourceSubPath), true, false);

			if (parent != null)
			{
				// The child is opened only to test that it exists, and it is closed before its
				// tree is deleted.
				var rk = parent.OpenSubKey(keyToBeDeleted);
				if (rk != null)
				{
					rk.Close();
					parent.DeleteSubKeyTree(keyToBeDeleted);
				}
				parent.Close();
			}
		}

		#endregion

		#region private methods and variables

		// The path to our values
		private static string _productPath;

		// The path to our values
		private static string _commonPath;

		private static string _companyKey;
		private static string _productKey;

		/// <summary>
		/// Converts a setting scope to a registry key.
		/// </summary>
		/// <param name="scope"></param>
		/// <returns>The registry key.</returns>
		private static RegistryKey ConvertScopeToRegistryKey(SiERegistryScope scope)
		{
			switch (scope)
			{
				case SiERegistryScope.System: return Registry.LocalMachine;
				case SiERegistryScope.User: return Registry.CurrentUser;
				default: return null;
			}
		}

		private static object GetValue(RegistryKey rk, string name, object defaultValue, RegistryValueOptions options = RegistryValueOptions.None)
		{
			if (rk == null)
			{
				return null;
			}

			object obj = null;

			try
			{
				// rk.GetValue returns defaultValue when the name is absent, and any exception,
				// such as missing permission, leaves the result null.
				obj = rk.GetValue(name, defaultValue, options);
			}
			catch (Exception)
			{ }

			return obj;
		}

		private static void SetValue(RegistryKey rk, string name, object value, RegistryValueKind valueKind)
		{
			if (rk == null)
			{
				return;
			}

			try
			{
				// Errors such as missing write access are swallowed, so a failed write stays
				// silent.
				rk.SetValue(name, value, valueKind);
			}
			catch (Exception)
			{ }
		}

		private static RegistryKey GetKey(RegistryKey baseKey, String path, bool writeAccess, bool createIfNotExists)
		{
			// The whole path is tried in one call first, and only if that fails are the
			// '/'-separated segments walked one by one.
			RegistryKey rk = baseKey.OpenSubKey(path, writeAccess);

			if (rk != null)
			{
				return rk;
			}

			string[] pathToken = path.Split('/');

			RegistryKey parentRk = baseKey;

			foreach (string keyString in pathToken)
			{
				rk = parentRk.OpenSubKey(keyString, writeAccess);
				// With createIfNotExists each missing segment is created; otherwise one missing
				// segment makes the whole result null.
				if (rk == null && createIfNotExists)
				{
					rk = CreateKey(parentRk, keyString, writeAccess);
				}
				if (rk == null)
				{
					if (parentRk != baseKey)
					{
						parentRk.Close();
					}
					return null;
				}
				// Each opened segment becomes the parent of the next, and the last segment is
				// returned.
				if (parentRk != baseKey)
				{
					parentRk.Close();
				}
				parentRk = rk;
			}

			return rk;
		}

		private static RegistryKey CreateKey(RegistryKey baseKey, String path, Boolean writeAccess)
		{
			string[] pathToken = path.Split('/');

			RegistryKey parentRk = baseKey;
			RegistryKey rk = null;

			foreach (string keyString in pathToken)
			{
				rk = parentRk.OpenSubKey(keyString, writeAccess);
				if (rk == null)
				{
					// With write access the new key is created with ReadWriteSubTree permission
					// checks, and otherwise with Default.
					rk = parentRk.CreateSubKey(keyString, writeAccess ? RegistryKeyPermissionCheck.ReadWriteSubTree : RegistryKeyPermissionCheck.Default);
				}
				if (rk == null)
				{
					return null;
				}
				parentRk = rk;
			}

			return rk;
		}

		#endregion
	}
}
