using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media; 
using System.Xml;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Data;
using System.Threading;







namespace FenraNo {

   /// <summary>
   /// Helper class for WPF and works only in WPF environment
   /// </summary>
   public static class SiCWpfTools {


      // Methods **********************************
      #region 
      /// <summary>
      /// Gets the System.Windows.DependencyProperty instance defined in type type having property name propertyName. 
      /// Sometimes it's very helpful to get such DependencyProperties instances
      /// </summary>
      /// <returns></returns>
      public static DependencyProperty GetProperty(object obj, string propertyName) {
         return GetProperty(obj is Type ? (Type)obj : obj.GetType(), propertyName);
                                }

      public static DependencyProperty GetProperty(Type type, string propertyName) {
         foreach (FieldInfo fi in type.GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy)) {
            if (fi.FieldType == typeof(DependencyProperty)) {
               DependencyProperty dep = (DependencyProperty)fi.GetValue(null);
               if (dep != null && propertyName.Equals(dep.Name, StringComparison.InvariantCulture))
                  return dep;
                                      }
                      }
         return null;
                                  }

      /// <summary>
      /// Gets the Name property or any value of type string of an element regardless whether it is a FrameworkElement or a FrameworkContentElement.
      /// </summary>
      /// <param name="obj">The object whose name is requested, must not be null</param>
      /// <param name="orTypeName">If true returns it's type's name if obj has no valid Name property, otherwise returns null. Default is true</param>
      public static string GetName(this object obj, bool orTypeName = true) {
         if (obj == null)
            throw new ArgumentNullException("obj"); 

         string name = "Name";
         object objName = TypeDescriptor.GetComponentName(obj);

         if (objName == null) {
            object[] runtimeNameAttributes = obj.GetType().GetCustomAttributes(typeof(RuntimeNamePropertyAttribute), true);
            if (runtimeNameAttributes != null && runtimeNameAttributes.Length > 0) {
               RuntimeNamePropertyAttribute runtimeNameAttribute = runtimeNameAttributes[0] as RuntimeNamePropertyAttribute;
               name = runtimeNameAttribute.Name;
                                                                                   }
            objName = GetValueUsingReflection(obj, name);
                        }

         if (objName == null || objName == DependencyProperty.UnsetValue) 
            return orTypeName ? obj.GetType().FullName : null; 

         return objName.ToString(); 
                                 }

      internal static bool CanExecuteCommand(ICommand command, object parameter, IInputElement target) {
         RoutedCommand rc = command as RoutedCommand;
         if (rc != null)
            return rc.CanExecute(parameter, target);
         else
            return command.CanExecute(parameter);
                                               }

      internal static void ExecuteCommand(ICommand command, object parameter, IInputElement target) {
         RoutedCommand rc = command as RoutedCommand;
         if (rc != null) {
            if (rc.CanExecute(parameter, target))
               rc.Execute(parameter, target);
                         }
         else if (command.CanExecute(parameter))
            command.Execute(parameter);
                                   }

      /// <summary>
      /// Flush the dispatcher queue up to priority Background
      /// </summary>
      public static void DoEvents() {
         Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new ThreadStart(delegate { }));
                                    }

      /// <summary>
      /// Creates a UIElement for individual source, that could be a style, a template 
      /// or an existing ui element
      /// </summary>
      /// <returns>new UIElement</returns>
      public static UIElement CreateUIElement(object source) {
         if (source is UIElement) // not an individual instance but maybe a predefined element
            return CloneUIElement((UIElement)source);
         else if (source is Style) {
            Style s = (Style)source;
            Type t = s.TargetType;
            if (t != null) {
               FrameworkElement uie = (FrameworkElement)Activator.CreateInstance(t); 
               uie.Style = s;
               return uie;
                           }
                            }
         else if (source is ControlTemplate) {
            ControlTemplate ct = (ControlTemplate)source;
            Type t = ct.TargetType;
            if (t != null) {
               Control uie = (Control)Activator.CreateInstance(t);
               uie.Template = ct;
               return uie;
                              }
                                             }

         return null;
                               }

      /// <summary>  
      /// Creates a Clone of any UIElement
      /// </summary>  
      /// <param name="orig">UIElement to be cloned</param>  
      /// <returns>copy of the source UIElement</returns>  
      public static UIElement CloneUIElement(UIElement orig) {
         if (orig == null) return null;
         string savedObject = XamlWriter.Save(orig);
         StringReader stringReader = new StringReader(savedObject);
         XmlReader xmlReader = XmlReader.Create(stringReader, new XmlReaderSettings());
         return (UIElement)XamlReader.Load(xmlReader);
                                                              }

      /// <summary>
      /// A helper function to find a child element of the templated parent. It scans only one leve, it means it doesn't scan
      /// element which are the children of a child element. Moreover it consider only direct childern, that are the childern
      /// which TemplatedParent property is equal to the templatedParent
      /// </summary>
      public static DependencyObject FindChildByTypeInTemplate(Type type, FrameworkElement templatedParent) {

         if (templatedParent == null) throw new ArgumentNullException("templatedParent");

         foreach (DependencyObject foundChild in SiCVisualTreeTools.FindChildren(templatedParent, type)) {
            FrameworkElement fe = foundChild as FrameworkElement;
            if (fe != null) {
               if (fe.TemplatedParent != templatedParent) continue;
               return fe;
                            }
            else
               return foundChild;
                        }

         return null;
                                                                                           }

      /// <summary>
      /// An helper function to get the named element regardless  where it is placed. 
      /// </summary>
      /// <code>
      /// TreeViewItem selTab = (TreeViewItem)FindName("_tabeditTitle", SiCTools.GetVisualOf(this)); 
      /// </code>
      public static DependencyObject FindName(string name, DependencyObject element) {

         if (name == null) throw new ArgumentNullException("name");
         if (element == null) throw new ArgumentNullException("element");

         DependencyObject result = null;
         FrameworkElement fe = SiCVisualTreeTools.GetVisualOf(element) as FrameworkElement;
         if (fe != null) {
            if (name.Equals(fe.Name, StringComparison.InvariantCulture)) return element;
            result = fe.FindName(name) as DependencyObject; // NameScope search works only in FrameworkElements not in other DependencyObjects
                        }

         if (result == null) {
            DependencyObject childElement = null;
            DependencyObject curElement = element;
            result = SiCVisualTreeTools.FindChild(curElement, name);

            // finds the childElement but the result (child) is searched in sibling
            while (result == null && curElement != null) {
               childElement = curElement;
               curElement = VisualTreeHelper.GetParent(childElement);
               if (curElement == null) break;


               IEnumerator<DependencyObject> foundNodes = SiCVisualTreeTools.FindChildrenInternal(SiCVisualTreeTools.GetChildren(curElement, childElement), null, name).GetEnumerator();
               if (foundNodes.MoveNext()) return foundNodes.Current; // move to first found node
                                                          }
                        }

         return result;
                  }

      /// <summary>
      /// An helper function to get the named element regardless  where it is placed. 
      /// </summary>
      /// <param name="name">can be a path like "txtUpper.Underline"</param>
      /// <param name="baseElement">the base element to start from </param>
      /// <code>
      /// TreeViewItem selTab = (TreeViewItem)FindByPathName("_tabeditTitle", SiCTools.GetVisualOf(this)); 
      /// </code>
      public static DependencyObject FindByPathName(string name, DependencyObject baseElement) {
         DependencyObject searchElement = baseElement ?? Application.Current.MainWindow;
         string[] names = name.Split('.');
         foreach (string n in names) {
            if (searchElement == null) return null;
            searchElement = FindName(n, searchElement);
                                    }
         return searchElement;
                                    }

      /// <summary>
      /// Gets the value of a property path. item might be any object as any Path can be specified as property name expression. 
      /// </summary>
      public static object GetValue(object item, string propertyNamePath) {
         PropertyGroupDescription pgd = new PropertyGroupDescription(propertyNamePath);
         return pgd.GroupNameFromItem(item, 0, (CultureInfo)null);
                                    }

      class BindingTarget : DependencyObject {
         public static readonly DependencyProperty PropProperty = DependencyProperty.Register("Prop", typeof(object), typeof(BindingTarget)); 
         public object Prop { get { return GetValue(PropProperty); } set { SetValue(PropProperty, value); } }
                                             }

      public static object GetValueUsingReflection(object item, string propertyName){
         if (item != null && propertyName != null){
            Type type = item.GetType();
            PropertyInfo pi = type.GetProperty(propertyName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);

            if (pi != null)
               return pi.GetValue(item);
                                                 }
         return DependencyProperty.UnsetValue;
                                                                 }
      
      /// <summary>
      /// Returns only the children of a collection that are having a visibility other than Visibility.Collapsed.
      /// The list contains UIElement and UIElement3D instances only
      /// </summary>
      /// <param name="children">The VisualCollection of the children of the panel</param>
      /// <returns>A list of visible children controls</returns>
      public static IList<DependencyObject> ListNotCollapsed(IEnumerable children) {
         List<DependencyObject> retList = new List<DependencyObject>(); 

         foreach (object child in children) {
            UIElement ui = child as UIElement;
            if (ui != null) {
               if (ui.Visibility != Visibility.Collapsed)
                  retList.Add(ui); 
                           }
            else {
               UIElement3D ui3d = child as UIElement3D;
               if (ui3d != null && ui3d.Visibility != Visibility.Collapsed)
                  retList.Add(ui3d); 
                     }
                                       }

         return retList;
                                                                        }

      public static bool IsNumType(object value) {
         if (value is IConvertible) {
            switch (((IConvertible)value).GetTypeCode()) {
               case TypeCode.SByte:
               case TypeCode.Byte:
               case TypeCode.Int16:
               case TypeCode.UInt16:
               case TypeCode.Int32:
               case TypeCode.UInt32:
               case TypeCode.Int64:
               case TypeCode.UInt64:
               case TypeCode.Single:
               case TypeCode.Double:
               case TypeCode.Decimal:
                   return true;
                                                  }

                                    }
         return false;
                                       }

      public static bool IsNumType(Type type) {
         if (type != null) {
            switch (Type.GetTypeCode(type)) {
               case TypeCode.SByte:
               case TypeCode.Byte:
               case TypeCode.Int16:
               case TypeCode.UInt16:
               case TypeCode.Int32:
               case TypeCode.UInt32:
               case TypeCode.Int64:
               case TypeCode.UInt64:
               case TypeCode.Single:
               case TypeCode.Double:
               case TypeCode.Decimal:
                   return true;
                                                  }

                           }
         return false;
                }

      public static Rect GetContentBounds(DependencyObject visual) {
         Visual v = visual as Visual;
         if (v == null)
            return Rect.Empty; 

         Rect result = VisualTreeHelper.GetContentBounds(v); 
         if (result.IsEmpty) {
            FrameworkElement fe = v as FrameworkElement;
            if (fe != null)
               return new Rect(0d, 0d, fe.RenderSize.Width, fe.RenderSize.Height);
                        }
         return result; 
                      }

      /// <summary>
      /// Returns the DataContext object if success or throws an ArgumentException is the source is not a FrameworkElement
      /// or an FrameworkContentElement
      /// </summary>
      /// <param name="source">a DependencyObject that must be a FrameworkElement or a FrameworkContentElement</param>
      /// <param name="throwsError">[optional default false] if set to true, throws an ArgumentException if the source is not a 
      /// FrameworkElement or an FrameworkContentElement or an ArgumentNullException if the source is null
      /// </param>
      /// <returns>value of the data context of the source or null if the source is null and throwsError is false</returns>
      public static object GetDataContext(DependencyObject source, bool throwsError = false) {
         if (source == null) {
            if (throwsError) throw new ArgumentNullException("source");
            return null;
                             }
         FrameworkElement fe = source as FrameworkElement;
         if (fe != null)
            return fe.DataContext;

         FrameworkContentElement fce = source as FrameworkContentElement;
         if (fce != null)
            return fce.DataContext;

         if (throwsError)
            throw new ArgumentException("source must be a FrameworkElement or a FrameworkContentElement"); 
            
         return null; 
                             }
      #endregion
                                               }
                                   } // namespace FenraNo
