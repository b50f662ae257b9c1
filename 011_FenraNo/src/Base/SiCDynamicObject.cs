/*
 * Builds an ExpandoObject whose entries mirror the public fields of a data type, and merges field
 * values from instances of that type into it. Initialize(Type) stores this merger, the type and a
 * new instance of the type under three reserved keys. It then adds one entry per field, named by
 * GetName and filled by GetDefaultValue, which builds nested dictionaries or mergers when a
 * field's default names such a type. Update(object) walks an object's fields and skips values that
 * CalculateUpdateValue rejects; SetFieldValue then either merges into a nested entry or replaces
 * the value and writes it back to the stored source instance. Protected virtual hooks let
 * subclasses choose the fields, the names and how inner values merge.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Reflection;
using System.ComponentModel;

namespace FenraNo.Base
{
    /// <summary>
    /// 动态生成的数据对象的信息
    /// </summary>
    public class SiCDynamicObject : SiIDataMerger
    {
        /// <summary>
        /// Reserved entry keys that Initialize(Type) writes next to the field entries; SourceType,
        /// SourceData and DataMerger read them back.
        /// </summary>
        public const string DataMergerKey = "__DataMerger";
        public const string SourceDataTypeKey = "__SourceDataType";
        public const string SourceDataKey = "__SourceData";

        /// <summary>
        /// 类似副本,获得数据合并后的对象
        /// </summary>
        public object Data
        {
            // Returns the live ExpandoObject, so later writes from Update, the indexer and
            // EnumToFlags all show up in it.
            get { return _expandoObject; }
        }

        /// <summary>
        /// Returns the public fields of the type; overriding it changes which members get entries
        /// in Initialize and Update.
        /// </summary>
        protected virtual IEnumerable<FieldInfo> GetFields(Type type)
        {
            return type.GetFields();
        }

        protected virtual IEnumerable<FieldInfo> GetInnerFields(Type type)
        {
            return type.GetFields();
        }

        /// <summary>
        /// Each field's default is passed as both the value and the data value. On an empty
        /// dictionary this adds the entries; when two fields map to the same name, the later one
        /// takes the update path in SetFieldValue.
        /// </summary>
        protected void Initialize(Type dataType, IDictionary<string, object> dic)
        {
            foreach (var fi in GetFields(dataType))
            {
                var defaultValue = GetDefaultValue(dataType, fi);
                SetFieldValue(dataType, fi, defaultValue, defaultValue, dic);
            }
        }

        protected virtual object GetDefaultValue(Type dataType, FieldInfo fi)
        {
            var fieldType = fi.FieldType;
            // A DefaultValueAttribute on the field wins. The field type's own attribute is used
            // only when the field has none, and exactly one attribute must be found for it to
            // count.
            var atts = fi.GetCustomAttributes(typeof(DefaultValueAttribute), true);

            if (atts.Length == 0)
            {
               atts = fieldType.GetCustomAttributes(typeof(DefaultValueAttribute), true);
            }
            
            if (atts.Length == 1)
            {
                DefaultValueAttribute defaultValueAtt = (DefaultValueAttribute)atts[0];
                var defaultValue = defaultValueAtt.Value;
                // A Type given as the default, on a field that is not itself of type Type, names a
                // container to build for a nested object rather than being the value itself.
                if (defaultValue is Type && !typeof(Type).IsAssignableFrom(fieldType))
                {
                    var defaultValueType = (Type)defaultValue;
                    if (typeof(IDictionary<string, object>).IsAssignableFrom(defaultValueType))
                    {
                        var dic = (IDictionary<string, object>)Activator.CreateInstance(defaultValueType);
                        // The new dictionary is filled recursively from the field type's fields,
                        // so nested data gets the same named entries.
                        this.Initialize(fieldType, dic);
                        return dic;
                    }
                    else if (typeof(SiIDataMerger).IsAssignableFrom(defaultValueType))
                    {
                        var merger = (SiIDataMerger)Activator.CreateInstance(defaultValueType);
                        merger.Initialize(fieldType);
                        // The nested merger's ExpandoObject becomes the entry, and its reserved
                        // merger key lets SetFieldValue hand later updates back to that merger.
                        return merger.Data;
                    }
                }
                return defaultValue;
            }
            else if (fieldType == typeof(bool?))
            {
                // A nullable bool without an attribute starts as a plain false, not as null.
                return false;
            }
            else if (fieldType.IsValueType)
            {
                // Other value types get their zero value, such as 0 for int; reference types get
                // null.
                return Activator.CreateInstance(fieldType);
            }
            else
            {
                return null;
            }
        }

        protected void Update(object info, IDictionary<string, object> dic)
        {
            var infoType = info.GetType();
            bool isOk;
            object fieldValue;

            foreach (var fi in GetFields(infoType))
            {
                fieldValue = fi.GetValue(info);

                // CalculateUpdateValue may rewrite the value, for example by unwrapping a bool?,
                // and returns false to keep the existing entry.
                isOk = CalculateUpdateValue(fi, ref fieldValue);
                if (isOk)
                {
                    // fi belongs to info's runtime type, and SetFieldValue may also use it to
                    // write the value back to the stored source instance.
                    SetFieldValue(info, fi, fieldValue, fieldValue, dic);
                }
            }
        }

        protected virtual bool CalculateUpdateValue(FieldInfo fi, ref object value)
        {
            // A bool? that has a value is stored as a plain bool. A null bool?, like a null
            // string, means no update, so these field types never overwrite an entry with null.
            if (fi.FieldType == typeof(bool?))
            {
                bool? nullableBool = (bool?)value;
                if (nullableBool.HasValue)
                {
                    value = ((bool?)value).Value;
                }
                else
                {
                    return false;
                }
            }
            else if (fi.FieldType == typeof(string) && value == null)
            {
                return false;
            }
            return true;
        }

        protected virtual string GetName(FieldInfo fi, string name)
        {
            // Strips a type-matched prefix, then one leading underscore, then uppercases the first
            // letter. Examples: string m_sName gives Name; bool m_bIsOpen gives IsOpen; int _count
            // gives Count; uint uiSize gives Size through the last branch. A two-letter name such
            // as iX becomes IX, because prefix stripping needs a length above 2.
            if (name.StartsWith("m_"))
            {
                name = name.Substring(2);
            }
            if (name.Length > 2)
            {
                Type fieldType = fi.FieldType;
                if (fieldType.IsEnum	//枚举,e开头
                && name[0] == 'e' && Char.IsUpper(name[1]))
                {
                    name = name.Substring(1);
                }
                else if (fieldType == typeof(string) //字符串, s开头
                && name[0] == 's' && Char.IsUpper(name[1]))
                {
                    name = name.Substring(1);
                }
                else if ((fieldType == typeof(long) || fieldType == typeof(Int32))	//整数,i, in ,l ln开头
                && (name[0] == 'i' || name[0] == 'n' || name[0] == 'l') && Char.IsUpper(name[1]))
                {
                    name = name.Substring(1);
                }
                else if ((fieldType == typeof(UInt64) || fieldType == typeof(Int32))	//无符号整数,ui uX uli
                && name.StartsWith("ui") && Char.IsUpper(name[2]))
                {
                    name = name.Substring(2);
                }
                else if (fieldType == typeof(Boolean)	//布尔型,b开头
                && name[0] == 'b' && Char.IsUpper(name[1]))
                {
                    name = name.Substring(1);
                }
                else if (fieldType == typeof(double)	//双精度,d开头
                && name[0] == 'd' && Char.IsUpper(name[1]))
                {
                    name = name.Substring(1);
                }
                else if (fieldType == typeof(float)	//浮点数,f开头
                && name[0] == 'f' && Char.IsUpper(name[1]))
                {
                    name = name.Substring(1);
                }
                else if ((fieldType == typeof(UInt64) || fieldType == typeof(UInt32))	//无符号整数,u其后为i或者l
                && name.Length > 4
                && name[0] == 'u' && (name[1] == 'i' || name[1] == 'l') && Char.IsUpper(name[2]))
                {
                    name = name.Substring(2);
                }
            }
            if (name.Length > 1 && name[0] == '_')
            {
                name = name.Substring(1);
            }
            return Char.ToUpper(name[0]) + name.Substring(1);
        }

        protected virtual void SetFieldValue(object component, FieldInfo fi, object value, object dataValue, IDictionary<string, object> dic)
        {
            var name = this.GetName(fi, fi.Name);

            // This is the source instance stored by Initialize(Type), or null when the dictionary
            // has none, as in the nested dictionaries that GetDefaultValue builds.
            object oldSourceData;
            dic.TryGetValue(SourceDataKey, out oldSourceData);

            object fieldValue;
            if (dic.TryGetValue(name, out fieldValue))
            {
                var fieldValueDic = fieldValue as IDictionary<string, object>;
                if (fieldValueDic != null)
                {
                    object merger;
                    // A nested dictionary that carries its own merger key is updated by that
                    // merger, and a plain nested dictionary is merged field by field here; a null
                    // value leaves either one untouched.
                    if (value != null && fieldValueDic.TryGetValue(SiCDynamicObject.DataMergerKey, out merger))
                    {
                        ((SiIDataMerger)merger).Update(value);
                    }
                    else if (value != null)
                    {
                        Update(value, fieldValueDic);
                    }
                }
                else if (fieldValue is SiIDataMerger)
                {
                    ((SiIDataMerger)fieldValue).Update(value);
                }
                else
                {
                    // HasInnerValue and HasInnerValueList return false here, so by default the
                    // entry is simply replaced; subclasses override these hooks to merge into the
                    // old value instead.
                    if (value != null && fieldValue != null && this.HasInnerValue(value))
                    {
                        dataValue = this.UpdateInnerValue(value, fieldValue);
                        dic[name] = dataValue;
                    }
                    else if (value != null && fieldValue != null && this.HasInnerValueList(value))
                    {
                        dataValue = this.UpdateInnerValueList(value, fieldValue);
                        dic[name] = dataValue;
                    }
                    else
                    {
                        dic[name] = value;
                    }
                    // Keeps the stored source instance in step with the dictionary, but only for
                    // assignable fields: constants, readonly fields and static fields are skipped.
                    if (oldSourceData != null && !fi.IsLiteral && !fi.IsInitOnly && !fi.IsStatic)
                    {
                        fi.SetValue(oldSourceData, dataValue);
                    }
                }
            }
            else
            {
                // New names are added with the raw value, which is how Initialize fills an empty
                // dictionary.
                dic.Add(name, value);
            }
        }

        public void Initialize(Type dataType)
        {
            if (dataType == null)
            {
                throw new ArgumentNullException("dataType");
            }
            IDictionary<string, object> expandoObject = _expandoObject;

            // The merger stores itself, so code that holds only the ExpandoObject can still reach
            // it.
            expandoObject[SiCDynamicObject.DataMergerKey] = this;

            expandoObject[SiCDynamicObject.SourceDataTypeKey] = dataType;
            // The type needs a public parameterless constructor or must be a value type; otherwise
            // Activator throws.
            expandoObject[SiCDynamicObject.SourceDataKey] = Activator.CreateInstance(dataType);

            Initialize(dataType, expandoObject);
        }

        public void Update(object info)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            Update(info, _expandoObject);
        }

        public bool TryGetValue(string propertyName, out object value)
        {
            return ((IDictionary<string, object>)_expandoObject).TryGetValue(propertyName, out value);
        }

        public bool TryGetValue<T>(string propertyName, out T value)
        {
            object retVal;
            // A missing key, a null value or a value of another type all return false with
            // default(T).
            if (((IDictionary<String, object>)_expandoObject).TryGetValue(propertyName, out retVal) && retVal is T)
            {
                value = (T)retVal;
                return true;
            }

            value = default(T);
            return false;
        }

        protected virtual object UpdateInnerValue(object value, object oldVlaue)
        {
            return value;
        }

        protected virtual object UpdateInnerValueList(object value, object oldVlaue)
        {
            return value;
        }

        protected virtual bool HasInnerValue(object value)
        {
            return false;
        }

        protected virtual bool HasInnerValueList(object value)
        {
            return false;
        }
        public object this[string propertyName]
        {
            // Reading a missing name throws KeyNotFoundException; writing adds the entry or
            // replaces it.
            get { return ((IDictionary<string, object>)_expandoObject)[propertyName]; }
            set { ((IDictionary<string, object>)_expandoObject)[propertyName] = value; }
        }

        public T Get<T>(string propertyName)
        {
            // Throws when the name is missing or when the stored value is not a T.
            return (T)((IDictionary<string, object>)_expandoObject)[propertyName];
        }

        public Type SourceType
        {
            get
            {
                object rv;
                if (((IDictionary<String, object>)_expandoObject).TryGetValue(SourceDataTypeKey, out rv))
                {
                    // Null until Initialize(Type) has run, and also null when the key holds
                    // something that is not a Type.
                    return rv as Type;
                }
                return null;
            }
        }

        public object SourceData
        {
            get
            {
                object rv;
                if (((IDictionary<String, object>)_expandoObject).TryGetValue(SourceDataKey, out rv))
                {
                    return rv;
                }
                return null;
            }
        }

        public SiIDataMerger DataMerger
        {
            get
            {
                object m;
                if (((IDictionary<String, object>)_expandoObject).TryGetValue(DataMergerKey, out m))
                {
                    return m as SiIDataMerger;
                }
                return null;
            }
        }

        private System.Dynamic.ExpandoObject _expandoObject = new System.Dynamic.ExpandoObject();
        /// <summary>
        /// A DefaultValueAttribute that names its type as a string and builds its value on first
        /// read.
        /// </summary>
        public class SiCDefaultValueRef : DefaultValueAttribute
        {
            string _typeName;
            string _value;
            public SiCDefaultValueRef(string typeName, string value)
                : base((string)null)
            {
                _typeName = typeName;
                _value = value;
            }

            public override object Value
            {
                get
                {
                    // base.Value starts as null because the base constructor receives a null
                    // string; SetValue caches the built value, so later reads return it directly.
                    var v = base.Value;

                    if (v == null)
                    {
                        // Throws when the type name cannot be resolved.
                        var type = Type.GetType(_typeName, true);
                        if (_value != null)
                        {
                            var tConv = TypeDescriptor.GetConverter(type);
                            // Converts the string with the type's converter in the invariant
                            // culture, so parsing does not depend on the current locale; a null
                            // string creates a default instance instead.
                            v = tConv.ConvertFromInvariantString(_value);
                        }
                        else
                        {
                            v = Activator.CreateInstance(type);
                        }

                        this.SetValue(v);
                    }

                    return v;
                }
            }
        }

        /// <summary>
        /// An optional renamer; returning null or an empty string skips that enum member.
        /// </summary>
        public delegate string Replace(string name);
        public void EnumToFlags(object enumValue, Replace nameReplace = null, Type enumType = null)
        {
            if (enumValue == null)
            {
                throw new ArgumentNullException("enumValue");
            }

            // enumType lets the value be read against a chosen enum instead of its own runtime
            // type.
            var type = enumType ?? enumValue.GetType();
            var enumUlong = Convert.ToUInt64(enumValue);
            IDictionary<string, object> dic = _expandoObject;

            foreach (var name in Enum.GetNames(type))
            {
                var propName = nameReplace != null ? nameReplace(name) : name ;
                if (!string.IsNullOrEmpty(propName))
                {
                    var val = Convert.ToUInt64(Enum.Parse(type, name));
                    // A zero-valued member counts as set only when the whole value is zero; any
                    // other member needs all of its bits present. Example with None=0, A=1, B=2,
                    // AB=3: the value 1 gives None false, A true, B false, AB false; the value 3
                    // sets A, B and AB.
                    var aSet = val == 0 ? enumUlong == 0 : (enumUlong & val) == val;
                    dic[propName] = aSet;
                }
            }
        }
    }

}
