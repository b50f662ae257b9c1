/*
 * Turns a string into a lowercase hexadecimal MD5 digest and checks a string against a given
 * digest; the registry helper uses this digest as its cache key.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace SiConfiguration
{
	public static class SiCMD5Helper
	{
		/// <summary>
		/// Returns the md5 hash for the given input string.
		/// Adapted from http://msdn.microsoft.com/en-us/library/system.security.cryptography.md5(v=VS.100).aspx
		/// </summary>
		/// <param name="input">The input string for the hash</param>
		/// <returns>The resulting hash</returns>
		public static string GetMd5Hash(string input)
		{
			// Get the byte array of the input string
			byte[] data = MD5.Create().ComputeHash(Encoding.Default.GetBytes(input));

			// Create a new Stringbuilder to collect the bytes
			// and create a string.
			StringBuilder sBuilder = new StringBuilder();

			// Loop through each byte of the hashed data 
			// and format each one as a hexadecimal string.
			for (int i = 0; i < data.Length; i++)
			{
				// "x2" writes each byte as two lowercase hex digits, so 10 becomes "0a" and the
				// 16-byte digest yields 32 characters.
				sBuilder.Append(data[i].ToString("x2"));
			}

			// Return the hexadecimal string.
			return sBuilder.ToString();
		}

		/// <summary>
		/// Verifies that a md5 hash is equal to the hash of a given input string
		/// </summary>
		/// <param name="input">The input string</param>
		/// <param name="hash">The hash</param>
		/// <returns>True if the hash is equal to the given input string, false otherwise</returns>
		public static bool VerifyMd5Hash(string input, string hash)
		{
			// Hash the input. 
			string hashOfInput = GetMd5Hash(input);

			// Create a StringComparer an compare the hashes.
			StringComparer comparer = StringComparer.OrdinalIgnoreCase;

			// The ordinal case-insensitive compare lets an uppercase digest match, while a null
			// hash never equals a computed digest.
			if (comparer.Compare(hashOfInput, hash) == 0)
			{
				return true;
			}

			return false;
		}
	}
}
