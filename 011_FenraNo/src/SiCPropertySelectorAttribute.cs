/*
 * A class attribute that maps a selector name to a dot-separated path of dependency property field
 * names. Code can then read or write a property on an object, or on objects nested below it, by
 * name instead of through a fixed DependencyProperty. The static GetValue and SetValue find the
 * attribute by name on the object's type and fall back to a given default property. Path
 * resolution walks one segment at a time: each segment's value must be a non-null
 * DependencyObject, which becomes the base for the next segment, and the last segment yields the
 * property to use along with its owner.
 */
using System;
using System.Linq;
using System.Windows;
using System.Reflection;

namespace FenraNo
   {
    /// <summary>
    /// Several selectors may sit on one class, and subclasses inherit them.
    /// </summary>
    [AttributeUsage (AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class SiCPropertySelectorAttribute : Attribute
       {
        string name;

        string propertyName;

        public SiCPropertySelectorAttribute (string name, string propertyName)
           {
            if (name == null)
               {
                throw new ArgumentNullException ("name");
                }
            if (propertyName == null)
               {
                throw new ArgumentNullException ("property");
                }
            this.name = name;
            this.propertyName = propertyName;
            }

        public string Name
           {
            get
               {
                return name;
                }
            }

        public string PropertyName
           {
            get
               {
                return propertyName;
                }
            }

        private DependencyProperty GetProperty (Type type)
           {
            if (type == null)
               {
                throw new ArgumentNullException ("type");
                }
            return GetProperty (type, name);
            }

        /// <summary>
        /// Looks up a public field by the exact name given, including static members of base
        /// classes, and reads it as a static value. A path segment therefore names the field, such
        /// as WidthProperty, not the property itself. A missing field, or a field holding something
        /// other than a DependencyProperty, raises InvalidOperationException.
        /// </summary>
        private DependencyProperty GetProperty (Type type, string name)
           {
            FieldInfo propInfo = type.GetField (name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy);
            if (propInfo == null)
               {
                throw new InvalidOperationException (string.Format ("Type {0} has not a DependecyProperty '{1}'.", type.FullName, name));
                }
            object o = propInfo.GetValue (null);
            if (o is DependencyProperty)
               {
                return (DependencyProperty) o;
                }
            throw new InvalidOperationException (string.Format ("Property '{1}' is not a DependecyProperty in Type {0}.", type.FullName, name));
            }

        /// <summary>
        /// When thrown is false, errors come back as the returned exception and resultProp is null;
        /// on success null is returned. baseObject ends as the object that owns resultProp.
        /// </summary>
        public Exception GetProperty (ref DependencyObject baseObject, out DependencyProperty resultProp, bool thrown)
           {
            if (baseObject == null)
               {
                throw new ArgumentNullException ("baseObject");
                }
            string[] names = this.propertyName.Split (new char [] {'.'});
            return GetProperty (ref baseObject, out resultProp, names, 0, thrown);
            }

        public void GetProperty (ref DependencyObject baseObject, out DependencyProperty resultProp)
           {
            GetProperty (ref baseObject, out resultProp, true);
            }

        /// <summary>
        /// Recursive step for the segment at index. On a missing value the message marks the
        /// resolved prefix: for path A.B.C where A's value is null, index is 1 and the text shows
        /// &gt;A&lt;.B.C.
        /// </summary>
        private Exception GetProperty (ref DependencyObject baseObject, out DependencyProperty resultProp, string [] name, int index, bool thrown)
           {
            DependencyObject obj1 = baseObject;
            DependencyProperty prop;
            try
               {
                prop = this.GetProperty (obj1.GetType (), name [index]);
                }
            catch (InvalidOperationException ex)
               {
                // Only lookup failures are caught here; with thrown set they propagate unchanged.
                if (thrown)
                   {
                    throw;
                    }
                resultProp = null;
                return ex;
                }
            // Once index passes the last segment, the property found is the result and baseObject
            // is left pointing at its owner.
            index++;
            if (name.Length <= index)
               {
                resultProp = prop;
                return null;
                }

            object o = obj1.GetValue (prop);
            if (o == null)
               {
                resultProp = null;
                NullReferenceException ex = new NullReferenceException (string.Format ("The Content of the DependencyProperty >{0}<.{1} is null.", string.Join (".", name, 0, index), 
                                                                                        string.Join (".", name, index, name.Length - index)));
                if (thrown)
                   {
                    throw ex;
                    }
                return ex;
                }
            if (!(o is DependencyObject))
               {
                resultProp = null;
                InvalidCastException ex = new InvalidCastException (string.Format ("The Content of the DependencyProperty >{0}<.{1} is not an DependencyObject.", string.Join (".", name, 0, index),
                                                                                    string.Join (".", name, index, name.Length - index)));
                if (thrown)
                   {
                    throw ex;
                    }
                return ex;
                }
            // The nested object becomes the base for the remaining segments.
            baseObject = (DependencyObject) o;
            return this.GetProperty (ref baseObject, out resultProp, name, index, thrown);
            }

        /// <summary>
        /// Returns false on any path error instead of throwing. It compares the final property's
        /// declared type, not its current value, so a property typed object fails a check for a
        /// narrower type such as Geometry.
        /// </summary>
        public bool PropertyIsType (DependencyObject dependencyObject, Type propertyContentType)
           {
            DependencyProperty prop;
            Exception ex = this.GetProperty (ref dependencyObject, out prop, false);
            if (ex != null)
               {
                return false;
                }
            if (prop == null)
               {
                return false;
                }
            return propertyContentType.IsAssignableFrom (prop.PropertyType);
            }

        /// <summary>
        /// Resolves the path in throwing mode and reads the final property from the nested object
        /// it leads to, which need not be the object passed in.
        /// </summary>
        public object GetValue (DependencyObject obj)
           {
            if (obj == null)
               {
                throw new ArgumentNullException ("obj");
                }
            DependencyProperty prop;
            this.GetProperty (ref obj, out prop);
            return obj.GetValue (prop);
            }

        public void SetValue (DependencyObject obj, object value)
           {
            if (obj == null)
               {
                throw new ArgumentNullException ("obj");
                }
            DependencyProperty prop;
            this.GetProperty (ref obj, out prop);
            obj.SetValue (prop, value);
            }

        #region static Members

        /// <summary>
        /// Uses the selector named selectorName on obj's type if there is one, else the default
        /// property, else returns null.
        /// </summary>
        public static object GetValue (DependencyObject obj, string selectorName, DependencyProperty defaultProperty)
           {
            if (obj == null)
               {
                throw new ArgumentNullException ("obj");
                }
            SiCPropertySelectorAttribute attr = SiCPropertySelectorAttribute.GetNamedSourceAttribute (obj.GetType (), selectorName);
            if (attr != null)
               {
                return attr.GetValue (obj);
                }
            if (defaultProperty == null)
               {
                return null;
                }
            return obj.GetValue (defaultProperty);
            }

        /// <summary>
        /// Returns false only when neither a matching selector nor a default property exists;
        /// errors while resolving the selector's path are thrown.
        /// </summary>
        public static bool SetValue (DependencyObject obj, string selectorName, DependencyProperty defaultProperty, object value)
           {
            if (obj == null)
               {
                throw new ArgumentNullException ("obj");
                }
            SiCPropertySelectorAttribute attr = SiCPropertySelectorAttribute.GetNamedSourceAttribute (obj.GetType (), selectorName);
            if (attr != null)
               {
                attr.SetValue (obj, value);
                return true;
                }
            if (defaultProperty != null)
               {
                obj.SetValue (defaultProperty, value);
                return true;
                }
            return false;
            }

        /// <summary>
        /// Returns the first attribute, in the order GetCustomAttributes yields them, whose Name
        /// equals name exactly, including attributes inherited from base classes.
        /// </summary>
        public static SiCPropertySelectorAttribute GetNamedSourceAttribute (Type type, string name)
           {
            if (type == null)
               {
                throw new ArgumentNullException ("type");
                }
            if (name == null)
               {
                throw new ArgumentNullException ("name");
                }
            foreach (object o in type.GetCustomAttributes (true))
               {
                if (o is SiCPropertySelectorAttribute && ((SiCPropertySelectorAttribute) o).Name == name)
                   {
                    return (SiCPropertySelectorAttribute) o;
                    }
                }
            return null;
            }

        #endregion
        }
    }
