/*
 * Strips the last dot-separated segment from a path string, ignoring dots inside parentheses or
 * square brackets. It returns an empty string when no such dot exists; null throws
 * ArgumentNullException.
 */
#region Usings
using System;
#endregion

namespace FenraNo
{
    public static class SiCPathHelper
	{
        /// <summary>
        /// Gets the part of the path before its last segment.
        /// </summary>
        /// <param name="path">The path.</param>
		public static string GetBasePath(string path)
		{
			if (path == null) {
				throw new ArgumentNullException(nameof(path));
			}
			char bracketStart = '.';
			int bracketCount = 0;

			// Scans right to left; the first closing bracket seen outside brackets fixes which
			// kind is counted until it balances. For example, "A.B(x.y)" skips the inner dot and
			// returns "A", and "A.B[1].C" returns "A.B[1]".
			for (int charIndex = path.Length - 1; charIndex >= 0; charIndex--) {
				switch (path[charIndex]) {
					case '\\':
						break;

					case ')':
						if (bracketStart == '.') {
							bracketStart = '(';
						}

						if (bracketStart == '(') {
							bracketCount++;
						}
						break;

					case '(':
						if (bracketStart == '(') {
							bracketCount--;
						}

						if (bracketCount == 0) {
							bracketStart = '.';
						}
						break;

					case ']':
						if (bracketStart == '.') {
							bracketStart = '[';
						}

						if (bracketStart == '[') {
							bracketCount++;
						}
						break;

					case '[':
						if (bracketStart == '[') {
							bracketCount--;
						}

						if (bracketCount == 0) {
							bracketStart = '.';
						}
						break;

					case '.':
						if (bracketStart == '.') {
							return path.Substring(0, charIndex);
						}

						break;

					default:
						break;
				}
			}
			return string.Empty;
		}
	}
}
