/*
 * Turns the public fields and properties of an object into text of the form "Name = value", using
 * reflection and a separator between pairs. An instance holds the object and the options and
 * renders them in ToString by calling the static MemberToString. MemberToString sorts the
 * requested names and passes them to a recursive worker, which writes into one shared
 * StringBuilder. Names may be plain, "*" for all members, or dotted to reach nested members:
 * "Child.X" formats X of Child, and "Items[].X" formats X of each element of an enumerable Items,
 * each with its own prefixed group.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;

namespace FenraNo.Diagnostics
{
    public class SiCMemberFormat
    {
        /// <summary>
        /// Defaults to all member kinds, but the worker narrows any mask to fields and properties.
        /// </summary>
        private MemberTypes _memberTypes = MemberTypes.All;
        private object _obj;
        private string _join = ", ";
        private string[] _memberNames;
        private Func<object, bool> _valueFilter;
        /// <summary>
        /// Written after each object's member list. No constructor changes it, so ToString output
        /// ends with a newline whenever anything was written.
        /// </summary>
        private string _post = Environment.NewLine;



        public SiCMemberFormat(object obj, MemberTypes memberTypes, string join = ", ", string[] memberNames=null, Func<object, bool> valueFilter = null)
        {
            _obj = obj;
            _memberTypes = memberTypes;
            _join = join;
            _memberNames = memberNames;
            _valueFilter = valueFilter;
        }

        public SiCMemberFormat(object obj)
        {
            _obj = obj;
        }

        /// <summary>
        /// Restricts output to the one given name, which may itself be dotted.
        /// </summary>
        public SiCMemberFormat(object obj, string memberName, string join=", ")
        {
            _obj = obj;
            _memberTypes = MemberTypes.All;
            _join = join;
            _memberNames = new string[] {memberName};
        }

        /// <summary>
        /// Leaves the member mask at its default of all kinds.
        /// </summary>
        public SiCMemberFormat(object obj, Func<object, bool> valueFilter, string[] memberNames = null, string join = ", ")
        {
            _obj = obj;
            _join = join;
            _memberNames = memberNames;
            _valueFilter = valueFilter;
        }


        /// <summary>
        /// No prefix is passed, so the first pair starts the text directly: for an object with A =
        /// 1 and B = "x" the result is A = 1, B = "x" followed by a newline.
        /// </summary>
        public override string ToString()
        {
            return MemberToString(_obj, _memberTypes, _join, null, _post, _memberNames, _valueFilter);
        }

        public static string MemberToString(object obj, MemberTypes memberTypes, string join, string pre, string post, string[] memberNames = null, Func<object, bool> valueFilter=null)
        {
            // A null or empty name array means no restriction. The copy is sorted because the
            // dotted-name step groups only consecutive entries that share a prefix, so this order
            // decides which names are handled together.
            List<string> members = (memberNames != null && memberNames.Length>0) ? new List<string>(memberNames) : null;
            if (members != null)
                members.Sort(StringComparer.InvariantCulture);

            StringBuilder sb = new StringBuilder();
            MemberToStringInternal(sb, obj, memberTypes, join, pre, post, members, valueFilter); 
            return sb.ToString();
        }



        /// <summary>
        /// Formats one object, then recurses into the dotted names. Every level appends to the same
        /// builder, so each prefix carries the indentation of the path so far. A null object writes
        /// nothing.
        /// </summary>
        private static void MemberToStringInternal(StringBuilder sb, object obj, MemberTypes memberTypes, string join, string pre, string post, List<string> memberNames, Func<object, bool> valueFilter)
        {
            if (obj == null)
                return;

            // With "*", every field and property is listed, and dotted names in the same list are
            // still followed below.
            bool useAll = (memberNames == null || memberNames.Contains("*"));

            // The prefix goes before the first written pair and the separator before each later
            // one, so no separator leads or trails.
            string mjoin = pre;
            memberTypes &= (MemberTypes.Field | MemberTypes.Property);
            MemberInfo[] infos = obj.GetType().GetMembers();
            foreach (MemberInfo info in infos)
            {
                MemberTypes memberType = info.MemberType;
                // Keeps a member only if its kind lies inside the mask.
                if ((memberType & memberTypes) != memberType)
                    continue;
                if (! useAll && ! memberNames.Contains(info.Name))
                    continue;
                string text = null;
                object value = null;

                switch (memberType)
                {
                    case MemberTypes.Field:
                        FieldInfo fieldInfo = (FieldInfo)info;
                        text = fieldInfo.Name;
                        value = fieldInfo.GetValue(obj);
                        break;
                    case MemberTypes.Property:
                        PropertyInfo propertyInfo = (PropertyInfo)info;
                        // Indexed properties leave text null and are skipped, since they cannot be
                        // read without arguments.
                        if (propertyInfo.GetIndexParameters().Length > 0)
                            break;
                        text = propertyInfo.Name;
                        value = propertyInfo.GetValue(obj, null);
                        break;
                    case MemberTypes.Method:
                        MethodInfo methodInfo = (MethodInfo)info;
                        if (methodInfo.GetParameters().Length == 0)
                        {
                            text = methodInfo.Name + "()";
                            value = methodInfo.Invoke(obj, null);
                        }
                        break;
                }
                // When a filter is given, it sees each value and drops the member if it returns
                // false. A dropped member does not use up the prefix.
                if (text == null || (valueFilter != null && ! valueFilter(value)))
                    continue;

                if (mjoin != null)
                    sb.Append(mjoin);
                sb.Append(text);
                sb.Append(" = ");
                AppendValue(sb, value);
                mjoin = join;
            }

            // Checks the whole shared builder, so a nested call adds its terminator whenever any
            // earlier text exists.
            if (post != null && sb.Length > 0)
                sb.Append(post);

            // Search from Names
            if (memberNames != null)
            {
                for (int i = 0, n = memberNames.Count; i < n; i++)
                {
                    string name = memberNames[i];
                    if (name == null)
                        continue;

                    // Names without a dot were already handled in the loop above.
                    int p = name.IndexOf('.');
                    if (p < 0)
                        continue; // not extra part 

                    List<string> rest = new List<string>();
                    // For "Child.X" the dot is at 5, so p becomes 6, name2 is "Child." and rest
                    // starts with "X".
                    string name2 = name.Substring(0, ++p);
                    rest.Add(name.Substring(p));

                    // Collects the following names that have the same prefix, stripped of it. This
                    // loop shares its index with the outer loop.
                    for (i = i + 1; i < n; i++)
                    {
                        name = memberNames[i];
                        if (! name.StartsWith(name2))
                            break;
                        rest.Add(name.Substring(p));
                    }
                    // The inner loop stops one past the last grouped name, and the outer increment
                    // would otherwise skip that name.
                    i--;
                    // Detects a "[]." ending: for "Items[].X", p is 8 and name2[5] is '[', so
                    // name2 becomes "Items".
                    if (p > 3 && name2[p - 3] == '[')
                    {
                        name2 = name2.Substring(0, p - 3); // without "[]."
                        // Reads the collection member through the masked kinds. An unknown name
                        // throws FormatException from GetMember.
                        object v = GetMember(infos, obj, name2, memberTypes, null);
                        IEnumerable ie = v as IEnumerable;
                        if (ie != null)
                        {
                            int index = 0;
                            foreach (object o in ie)
                            {
                                // Each element gets its own group, prefixed "  Items[0]: ", "
                                // Items[1]: " and so on after the outer prefix.
                                MemberToStringInternal(sb, o, memberTypes, join, string.Format("{0}  {1}[{2}]: ", pre, name2, index), post, rest, valueFilter);
                                index++;
                            }
                        }
                        else
                        {
                            // A null member writes "Items[] = <NULL>". Any other value that is not
                            // enumerable gets its text plus a note.
                            sb.AppendFormat("{0}  {1}[] = ", pre, name2);
                            AppendValue(sb, v);
                            if (v != null)
                                sb.Append(" -- Is not an IEnumerable");
                            sb.Append(post);
                        }
                        continue;
                    }

                    name2 = name2.Substring(0, p - 1); // without "."

                    object subObj = GetMember(infos, obj, name2, memberTypes, null);
                    // A null sub-object is reported as one line instead of recursing.
                    if (subObj == null)
                    {
                        sb.AppendFormat("{0}  {1}[] = ", pre, name2);
                        AppendValue(sb, subObj);
                        sb.Append(post);
                        continue;
                    }

                    MemberToStringInternal(sb, subObj, memberTypes, join, string.Format("{0}  {1}: ", pre, name2), post, rest, valueFilter); 
                }
            }
        }

        /// <summary>
        /// Returns the value of the first member that has the given name and a kind inside the
        /// mask. If none matches, it throws FormatException naming the member and the type. Fields
        /// are read only when there are no parameters; properties pass the parameters as index
        /// arguments.
        /// </summary>
        private static object GetMember(MemberInfo[] infos, object obj, string name, MemberTypes memberTypes, object[] parameters)
        {
            foreach (MemberInfo info in infos)
            {
                if (info.Name != name || (info.MemberType & memberTypes) != info.MemberType)
                    continue;

                switch (info.MemberType)
                {
                    case MemberTypes.Field:
                        if (parameters == null || parameters.Length == 0)
                            return ((FieldInfo)info).GetValue(obj);
                        break;

                    case MemberTypes.Property:
                        return ((PropertyInfo)info).GetValue(obj, parameters);

                    case MemberTypes.Method:
                        MethodInfo methodInfo = (MethodInfo)info;
                        if (methodInfo.GetParameters().Length == (parameters == null ? 0 : parameters.Length))
                            return methodInfo.Invoke(obj, null);
                        break;
                }
            }
            throw new FormatException(string.Format("Member {0} in {1} not found", name, obj.GetType()));
        }
        

        /// <summary>
        /// Writes null as &lt;NULL&gt;, strings in double quotes, and everything else through
        /// invariant-culture conversion, so 1.5 always prints as 1.5 whatever the current culture.
        /// </summary>
        private static void AppendValue(StringBuilder sb, object value)
        {
            if (value == null)
            {
                sb.Append("<NULL>");
                return;
            }
            if (value is string)
            {
                sb.Append('"');
                sb.Append(value);
                sb.Append('"');
                return;
            }
            sb.Append(System.Convert.ToString(value, CultureInfo.InvariantCulture));
        }


    }
}
