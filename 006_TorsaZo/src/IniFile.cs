/*
 * A settings file of [Category] sections holding Key=Value lines; lines starting with ';' are comments. Find gives
 * the value of a key within a category, as UserMessage reads the caption, headline and main text of a message.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace TorsaZo
{
    public class IniFile
    {
        private readonly Dictionary<string, Dictionary<string, string>> categories = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);

        public IniFile(string fileName)
        {
            Dictionary<string, string> category = null;
            foreach (string fileLine in File.ReadAllLines(fileName))
            {
                string line = fileLine.Trim();
                if (line.Length == 0 || line.StartsWith(";"))
                {
                    continue;
                }

                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    string name = line.Substring(1, line.Length - 2).Trim();
                    if (!categories.TryGetValue(name, out category))
                    {
                        category = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                        categories.Add(name, category);
                    }
                }
                else if (category != null && line.IndexOf('=') > 0)
                {
                    int separator = line.IndexOf('=');
                    category[line.Substring(0, separator).Trim()] = line.Substring(separator + 1).Trim();
                }
            }
        }

        // An unknown category or key gives an empty text, which the message dialog shows as such.
        public string Find(string category, string key)
        {
            Dictionary<string, string> values;
            string value;
            if (categories.TryGetValue(category, out values) && values.TryGetValue(key, out value))
            {
                return value;
            }
            return string.Empty;
        }
    }
}
