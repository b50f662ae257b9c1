namespace FenraNo.Diagnostics
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Reflection;
    using System.Text;

    /// <summary>
    /// This class formats an object into a readable set of key value pairs with
    /// delimiters.
    /// </summary>
    public class SiCMessageMemberFormat
    {
        private static List<Type> _additionalParseTypes =
            new List<Type>();

        private object _obj;
        private string _join = Environment.NewLine;

        /// <summary>
        /// Initializes a new instance of the SiCMessageMemberFormat class with
        /// a given object.
        /// </summary>
        /// <param name="obj">Object whose members should be stringified.
        /// </param>
        public SiCMessageMemberFormat(object obj)
        {
            _obj = obj;
        }

        /// <summary>
        /// Initializes a new instance of the SiCMessageMemberFormat class with
        /// a given object and join string.
        /// </summary>
        /// <param name="obj">Object whose members should be stringified.
        /// </param>
        /// <param name="join">String used to join key/value pairs.</param>
        public SiCMessageMemberFormat(object obj, string join)
        {
            _obj = obj;
            _join = join;
        }

        /// <summary>
        /// Public function used to interpret an additional type on a
        /// member-by- member basis.
        /// </summary>
        /// <param name="TypeToAdd">The type to add TypeToAdd to the
        /// ParseTypes list.</param>
        public static void AddAdditionalParseType(Type TypeToAdd)
        {
            if(!_additionalParseTypes.Contains(TypeToAdd))
            {
                _additionalParseTypes.Add(TypeToAdd);
            }
        }

        /// <summary>
        /// Public function used to remove an additional parsing type.
        /// </summary>
        /// <param name="TypeToRemove">The type to remove from ParseTypes.
        /// </param>
        public static void RemoveAdditionalParseType(Type TypeToRemove)
        {
            if(_additionalParseTypes.Contains(TypeToRemove))
            {
                _additionalParseTypes.Remove(TypeToRemove);
            }
        }

        /// <summary>
        /// This function provides a comprehensive of the object's ToString
        /// function. It will provide the basic ToString on object; or a
        /// conversion of the member data based on reflection of the targeted
        /// object.
        /// </summary>
        /// <returns>A string representation of the object.</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            MemberToStringInternal(sb, _obj, _join, "", " ");
            return sb.ToString();
        }

        /// <summary>
        /// This function provides a comprehensive of the object's ToString
        /// function. It will provide the basic ToString on object; or a
        /// conversion of the member data based on reflection of the targeted
        /// object.
        /// </summary>
        /// <param name="obj">
        /// Incoming object on which to return a string.</param>
        /// <param name="join">
        /// String used to join key/value pairs.</param>
        /// <returns>A string representation of the object.</returns>
        public static string MemberToString(
            object obj,
            string join)
        {
            StringBuilder sb = new StringBuilder();
            MemberToStringInternal(sb, obj, join, "", " ");
            return sb.ToString();
        }

        /// <summary>
        /// This function provides a comprehensive of the object's ToString
        /// function. It will provide the basic ToString on object; or a
        /// conversion of the member data based on reflection of the targeted
        /// object.
        /// </summary>
        /// <param name="obj">
        /// Incoming object on which to return a string.</param>
        /// <returns>A string representation of the object.</returns>
        public static string MemberToString(object obj)
        {
            StringBuilder sb = new StringBuilder();
            MemberToStringInternal(sb, obj, Environment.NewLine, "", " ");
            return sb.ToString();
        }

        /// <summary>
        /// Handles the base object being null value in sb string building
        /// activity.
        /// </summary>
        /// <param name="sb">The StringBuilder in use.</param>
        /// <param name="value">The null object.</param>
        private static void AppendValue(StringBuilder sb, Object value)
        {
            if(value == null)
            {
                sb.Append("<NULL>");
                return;
            }

            sb.Append(Convert.ToString(
                value,
                CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Converts the member of type IEnumerable into a string. Each enum
        /// value appears as a name/value pair in the string.
        /// </summary>
        /// <param name="sb">A valid string builder.</param>
        /// <param name="name">
        /// Name of the enum being converted to string.</param>
        /// <param name="value">
        /// Value of the enum being converted to string.</param>
        /// <param name="ienum">Enum with items to parse into the string.</param>
        /// <param name="join">
        /// String delimiter to separate name/value pairs in a string.</param>
        private static void ListToString(
            StringBuilder sb,
            string name,
            object value,
            IEnumerable ienum,
            string join)
        {
            if((sb != null) && (ienum != null))
            {
                var nested = new StringBuilder();
                var nextJoin = String.Format("{0}\t", join);

                // Init list definition
                nested.Append(join);
                nested.Append(name);
                nested.Append(" = ");
                AppendValue(nested, value);
                nested.Append(" Items: ");
                var itemListDef = nested.ToString();

                nested.Clear();
                var nestedCount = 0;
                foreach(Object o in ienum)
                {
                    MemberToStringInternal(
                        nested,
                        o,
                        nextJoin,
                        string.Format(
                            "{0}{1} Item {2}: {3}",
                            join,
                            name,
                            nestedCount,
                            nextJoin),
                        join);
                    nestedCount++;
                }

                if(nestedCount > 0)
                {
                    // These list items were already formatted as part
                    // of the object enumeration. Simply print to string.
                    sb.AppendFormat(
                        "{0} {1} {2} ",
                        itemListDef,
                        nestedCount,
                        nested.ToString());
                }
            }
        }

        /// <summary>
        /// Converts the object into a string using its member names and values.
        /// </summary>
        /// <param name="sb">A valid string builder.</param>
        /// <param name="obj">
        /// Object being converted to string. Must have public properties and
        /// fields.</param>
        /// <param name="join">
        /// String delimiter to separate name/value pairs in a string.</param>
        /// <param name="pre">String occurring prior to name/value pairs.</param>
        /// <param name="post">
        /// String occurring after to name/value pairs.</param>
        private static void MemberToStringInternal(
            StringBuilder sb,
            object obj,
            string join,
            string pre,
            string post)
        {
            if(obj != null)
            {
                var delimiter = pre;

                if(obj.GetType().IsPrimitive || obj is string)
                {
                    sb.Append(pre);
                    AppendValue(sb, obj);
                    sb.Append(post);
                    return;
                }

                // Extract user defined type members and values. Note that next
                // to using reflection, there is no difference between a user-
                // type, and a built-in type.
                MemberInfo[] Members = obj.GetType().GetMembers();
                foreach(MemberInfo curMember in Members)
                {
                    MemberTypes CurMemberType = curMember.MemberType;
                    if((MemberTypes.Property.Equals(CurMemberType)) ||
                        (MemberTypes.Field.Equals(CurMemberType)))
                    {
                        String memberName = null;
                        Object memberValue = null;

                        if(MemberTypes.Field.Equals(CurMemberType))
                        {
                            // Extract the member representation in tuple form
                            // (memberName, memberValue)
                            var fInfo = (FieldInfo)curMember;
                            memberName = fInfo.Name;
                            memberValue = fInfo.GetValue(obj);
                        }
                        else if(MemberTypes.Property.Equals(CurMemberType))
                        {
                            // Extract the member representation in tuple form
                            // (memberName, memberValue)
                            var pInfo = (PropertyInfo)curMember;
                            if(pInfo.GetIndexParameters().Length == 0)
                            {
                                memberName = pInfo.Name;
                                memberValue = pInfo.GetValue(obj, null);
                            }
                        }

                        if((memberName != null) &&
                            (memberValue != null) &&
                            (memberValue.ToString() != "##ignore##"))
                        {
                            // If the member is an enumeration-type, then
                            // recursively extract name/value pairs.
                            var nested = memberValue as IEnumerable;
                            if((nested == null) ||
                                (memberValue.GetType() == typeof(String)))
                            {
                                // The member being extracted is NOT a list
                                // object.
                                if(delimiter != null)
                                {
                                    sb.Append(delimiter);
                                }

                                sb.Append(memberName);

                                // See if this is an additional parse type.
                                if(_additionalParseTypes.Contains(
                                    memberValue.GetType()))
                                {
                                    // If it is, then use the new join value.
                                    var nextJoin = string.Format(
                                        "{0}\t",
                                        join);

                                    sb.Append(" Members: ");
                                    MemberToStringInternal(
                                        sb,
                                        memberValue,
                                        nextJoin,
                                        nextJoin,
                                        post);
                                    delimiter = join;
                                }
                                else
                                {
                                    // If it is not an additional parse type,
                                    // then print it normally.
                                    sb.Append(" = ");
                                    AppendValue(
                                        sb,
                                        memberValue);
                                    delimiter = join;
                                }
                            }
                            else
                            {
                                // The member being extracted IS a list object.
                                // Use the ListToString function to parse it.
                                ListToString(
                                    sb,
                                    memberName,
                                    memberValue,
                                    nested,
                                    join);
                            }
                        }
                    }
                }

                // If any formatting was performed (Not-NULL), then append the
                // post string (Not-NULL) to the resulting StringBuilder.
                if(post != null && sb.Length > 0)
                {
                    sb.Append(post);
                }
            }
        }
    }
}
