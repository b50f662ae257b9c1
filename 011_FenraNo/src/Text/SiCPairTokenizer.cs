/*
 * Splits a string such as "a=1, b = 2" into key/value pairs, read lazily by a private enumerator
 * that keeps one position in the string. Each MoveNext first calls ParseKey, which reads an
 * identifier up to the pair separator. It then calls ParseValue, which reads up to the item
 * separator. Both methods move the shared index past what they consumed. Malformed input raises
 * FormatException and ends the enumeration.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace FenraNo.Text
{
    public class SiCPairTokenizer : IEnumerable<KeyValuePair<string, string>>
    {
        string str;
        char separator;
        char pairSeparator;
        char quote;
        CultureInfo culture;

        /// <summary>
        /// Only the input string is validated. With quote left at '\0', values are read unquoted,
        /// and a null culture falls back to the invariant culture.
        /// </summary>
        public SiCPairTokenizer(string str, char separator = ',', char pairSeparator = '=', char quote = '\0', CultureInfo culture = null)
        {
            if (str == null)
                throw new System.ArgumentNullException("str");
            this.str = str;
            this.separator = separator;
            this.pairSeparator = pairSeparator;
            this.quote = quote;
            this.culture = culture ?? CultureInfo.InvariantCulture;
        }

        public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
        {
            // Each call starts a new enumerator at index 0, so two enumerations of one tokenizer
            // never share a position.
            return new Enumerator(str, separator, pairSeparator, quote, culture);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private class Enumerator : IEnumerator<KeyValuePair<string, string>>
        {
            /// <summary>
            /// The position of the next key. A value of -1 marks the enumerator as disposed, and a
            /// value at or past str.Length means there are no more pairs.
            /// </summary>
            int index;
            string str;
            char separator;
            char pairSeparator;
            char quote;
            CultureInfo culture;
            KeyValuePair<string, string> current;

            internal Enumerator(string str, char separator, char pairSeparator, char quote, CultureInfo culture)
            {
                this.str = str;
                this.separator = separator;
                this.pairSeparator = pairSeparator;
                this.quote = quote;
                this.culture = culture;
            }

            public bool NextToken(bool useQuote, out KeyValuePair<string, string> token)
            {
                if (index < 0)
                    throw new System.ObjectDisposedException("SiCPairTokenizer");
                // Only a position at or past the end counts as finished. Trailing whitespace such
                // as in "a=1, " reaches ParseKey, which then throws.
                if (index >= str.Length)
                {
                    token = new KeyValuePair<string, string>();
                    return false;
                }

                string key = ParseKey(pairSeparator);
                string value = ParseValue(separator, useQuote && quote != '\0');
                token = new KeyValuePair<string, string>(key, value);
                return true;
            }

            private string ParseKey(char pairSeparator)
            {
                int endIndex = str.Length;
                // Example: for "a=1, b = 2" starting at 4, Trim gives 5 and 'b' passes the
                // first-character check. The space at 6 ends the key (end = 6), and Trim moves to
                // 7, where '=' is found. this.index becomes 8 and "b" is returned.
                int index, start = index = Trim(this.index), end = start;
                if (index < endIndex)
                {
                    char ch = str[index];
                    if (ch != '_' && !char.IsLetter(ch))
                        ThrowFormatException(index);
                    ++index;
                }
                while (index < endIndex)
                {
                    char ch = str[index];
                    if (ch != '_' && !char.IsLetterOrDigit(ch))
                    {
                        end = index;
                        index = Trim(index);
                        if (index < endIndex && str[index] == pairSeparator)
                        {
                            this.index = index + 1;
                            return str.Substring(start, end - start);
                        }
                        ThrowFormatException(index);
                    }
                    ++index;
                }
                // Reaching the end inside a key, or finding no key at all, means the pair
                // separator never came.
                ThrowFormatException(index);
                return null;
            }

            private int Trim(int i)
            {
                int endIndex = str.Length;
                for (; i < endIndex; i++)
                    if (!char.IsWhiteSpace(str[i]))
                        break;
                return i;
            }

            private string ParseValue(char separator, bool useQuote)
            {
                int endIndex = str.Length;
                int index = Trim(this.index);
                // A quoted value must open with the quote character. An empty remainder skips this
                // check and fails later, because no closing quote is found.
                if (useQuote && index < endIndex)
                {
                    if (str[index] != quote)
                        ThrowFormatException(index);
                    ++index;
                }
                int start = index, end = -1;
                char ch = '\0';
                for (; index < endIndex; index++)
                {
                    ch = str[index];
                    // A quoted value ends only at the next quote, so it may hold separators and
                    // spaces but never the quote itself.
                    if (useQuote)
                    {
                        if (ch == quote)
                        {
                            end = index;
                            ++index;
                            break;
                        }
                    }
                    else if (ch == separator || char.IsWhiteSpace(ch))
                    {
                        end = index;
                        break;
                    }
                }
                index = Trim(index);
                // After the value, only the end of the string or an item separator may follow, so
                // "a=1 2" fails at the '2'. At the end, this.index becomes str.Length + 1, which
                // the next NextToken reads as finished.
                if (index >= endIndex || str[index] == separator)
                {
                    this.index = index + 1;
                    // An unquoted value that runs to the end of the string has no end mark and
                    // takes the rest, so "a=" yields an empty value. A quoted value with no
                    // closing quote falls through to the exception.
                    if (end >= 0)
                        return str.Substring(start, end - start);
                    else if (!useQuote)
                        return str.Substring(start);
                }
                ThrowFormatException(index);
                return null;
            }

            private void ThrowFormatException(int i)
            {
                // Moving the position to the end makes a later MoveNext return false instead of
                // resuming mid-string.
                index = str.Length;
                throw new System.FormatException(string.Format("Format error in \"{0}\" at index {1}", str, i));
            }

            KeyValuePair<string, string> IEnumerator<KeyValuePair<string, string>>.Current
            {
                get { return current; }
            }

            void System.IDisposable.Dispose()
            {
                // From here on, NextToken and Reset throw ObjectDisposedException.
                index = -1;
            }

            object IEnumerator.Current
            {
                get { return current; }
            }

            bool IEnumerator.MoveNext()
            {
                return NextToken(true, out current);
            }

            void IEnumerator.Reset()
            {
                if (index < 0)
                    throw new System.ObjectDisposedException("SiCPairTokenizer");
                index = 0;
            }
        }
    }
}
