namespace FenraNo
{
    using System;
    using System.Text;
    using System.Text.RegularExpressions;

    /// <summary>
    /// Class provides additional behaviors to the string type.
    /// </summary>
    public static class SiCStringExtensions
    {
        /// <summary>
        /// Indicates if a format string contains a valid placeholder definition.
        /// The veracity of the placeholder definition is not tested, only the
        /// existence.
        /// </summary>
        /// <param name="format">The format string to evaluate.</param>
        /// <returns>A Boolean indicating the existence of a placeholder
        /// definition.</returns>
        public static bool ContainsPlaceholders(this string format)
        {
            var retVal = false;

            if(!String.IsNullOrWhiteSpace(format))
            {
                if(_placeholderRegex == null)
                {
                    var sb = new StringBuilder();
                    sb.Append(@"\{");
                    sb.Append(@"[0-9]+");
                    sb.Append(@"(\:[^\}]+)?");
                    sb.Append(@"\}");
                    _placeholderRegex = new Regex(sb.ToString());
                }

                retVal = _placeholderRegex.IsMatch(format);
            }

            return retVal;
        }

        /// <summary>
        /// Indicates whether a specified string is null or an String.Empty
        /// string.
        /// </summary>
        /// <returns>A Boolean indicating the existence of a null or empty
        /// string.</returns>
        public static bool IsNullOrEmpty(this string value)
        {
            return String.IsNullOrEmpty(value);
        }

        /// <summary>
        /// Indicates whether a specified string is null, empty, or consists
        /// only of white-space characters.
        /// </summary>
        /// <returns>A Boolean indicating the result of the call.</returns>
        public static bool IsNullOrWhiteSpace(this string value)
        {
            return String.IsNullOrWhiteSpace(value);
        }

        private static Regex _placeholderRegex;
    }
}
