/*
 * Looks up a localized string in the project resources for Resources.Culture and returns the key
 * itself when no entry exists, so callers never receive null.
 */
using FenraNo.Properties;

namespace FenraNo.ComponentModel
{
	internal static class SiCInternalResourceManager
	{
		/// <summary>
		/// Ersetzt FenraNo.Properties.Resources.ResourceManager.GetString(string), so dass es nicht null zurückgibt sondern den Schlüssel selbst im Fehlerfall
		/// </summary>
		internal static string GetString(string key)
		{
			string result = Resources.ResourceManager.GetString(key, Resources.Culture);
			if (result == null)
				return key;
			return result;
		}
	}
}
