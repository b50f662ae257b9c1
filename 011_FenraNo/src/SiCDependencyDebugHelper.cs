/*
 * Attaching the DependencyDebugHelper property to an element makes the helper watch one of that
 * element's dependency properties, chosen by PropertyName, through a DependencyPropertyDescriptor
 * value-changed subscription. On each change it checks whether the new value equals the helper's
 * Value, or Value is UnsetValue. If so, it writes a line with property, element name, value and
 * time to Trace, standard output or standard error per OutputOption, optionally with a stack dump,
 * and breaks into the debugger when DebugOption is Break. Moving to another element and changing
 * PropertyName both detach the old subscription before creating the new one.
 */
using System;
using System.Windows;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media.Animation;


namespace FenraNo
{
    public class SiCDependencyDebugHelper : DependencyObject
    {
      #region WatchedObject

      /// <summary>
      /// The element whose property is observed, used both to subscribe and to unsubscribe the
      /// descriptor.
      /// </summary>
      private DependencyObject watchedObject;

      #endregion //WatchedObject

      #region DependencyDebugHelper

      /// <summary>
      /// Setting this attached property on an element makes that element the helper's watched
      /// object; one helper holds one watched element at a time.
      /// </summary>
      public static readonly DependencyProperty DependencyDebugHelperProperty =
        DependencyProperty.RegisterAttached("DependencyDebugHelper", typeof(SiCDependencyDebugHelper), typeof(SiCDependencyDebugHelper),
          new FrameworkPropertyMetadata(null, //default value
            new PropertyChangedCallback(DependencyDebugHelperPropertyChanged)));

      public static SiCDependencyDebugHelper GetDependencyDebugHelper(DependencyObject obj)
      {
        return (SiCDependencyDebugHelper)obj.GetValue(DependencyDebugHelperProperty);
      }

      public static void SetDependencyDebugHelper(DependencyObject obj, SiCDependencyDebugHelper value)
      {
        obj.SetValue(DependencyDebugHelperProperty, value);
      }

      private static void DependencyDebugHelperPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
      {
        DependencyObject watchedObject = sender;

        SiCDependencyDebugHelper oldDebugHelper = args.OldValue as SiCDependencyDebugHelper;
        // The old helper is detached only if it still watches this element, so a helper already
        // moved elsewhere keeps that subscription.
        if (oldDebugHelper != null && oldDebugHelper.watchedObject == watchedObject)
        {
          oldDebugHelper.OnUIElementChanged(null);
        }

        SiCDependencyDebugHelper newDebugHelper = args.NewValue as SiCDependencyDebugHelper;
        if (newDebugHelper != null)
        {
          newDebugHelper.OnUIElementChanged(watchedObject);
        }
      }

      /// <summary>
      /// Detaches from the previous element before switching; AttachDescriptor(null) then resolves
      /// the property from PropertyName and returns quietly while no name is set.
      /// </summary>
      private void OnUIElementChanged(DependencyObject newWatchedObject)
      {
        if (watchedObject != null)
        {
            DetachDescriptor();
        }

        watchedObject = newWatchedObject;

        if(watchedObject != null)
        {
            AttachDescriptor(null);
        }
      }

      #endregion DependencyDebugHelper

      #region PropertyName

      public static readonly DependencyProperty PropertyNameProperty =
            DependencyProperty.Register("PropertyName", typeof(string), typeof(SiCDependencyDebugHelper),
                    new FrameworkPropertyMetadata(null, new PropertyChangedCallback(PropertyNamePropertyChanged)));

      public string PropertyName
      {
        get { return (string)GetValue(PropertyNameProperty); }
        set { SetValue(PropertyNameProperty, value); }
      }

      /// <summary>
      /// Detach runs first because AttachDescriptor throws while a descriptor is still held;
      /// detaching with none held does nothing.
      /// </summary>
      private static void PropertyNamePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
      {
        SiCDependencyDebugHelper debugHelper = sender as SiCDependencyDebugHelper;
        if (debugHelper != null)
        {
            debugHelper.DetachDescriptor();
            debugHelper.AttachDescriptor(null);
        }
      }

      #endregion PropertyName

      #region OutputOption

      public static readonly DependencyProperty OutputOptionProperty =
            DependencyProperty.Register("OutputOption", typeof(OutputOptions), typeof(SiCDependencyDebugHelper),
              new FrameworkPropertyMetadata(OutputOptions.None,
              new PropertyChangedCallback(OutputOptionPropertyChanged)));

      public OutputOptions OutputOption
      {
        get { return (OutputOptions)GetValue(OutputOptionProperty); }
        set { SetValue(OutputOptionProperty, value); }
      }

      private static void OutputOptionPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
      {
        SiCDependencyDebugHelper debugHelper = sender as SiCDependencyDebugHelper;
        if (debugHelper != null)
        {
            OutputOptions newValue = (OutputOptions)args.NewValue;
        }
      }

      /// <summary>
      /// Distinct values matched one at a time in a switch, not bit flags.
      /// </summary>
      public enum OutputOptions
      {
        None = 0,
        DebugOutput = 1,
        TraceOutput = 2,
        StdOutput = 3,
        StdError = 4
      }

      #endregion //OutputOption

      #region DebugOption
      public static readonly DependencyProperty DebugOptionProperty =
            DependencyProperty.Register("DebugOption", typeof(DebugOptions), typeof(SiCDependencyDebugHelper),
              new FrameworkPropertyMetadata(DebugOptions.None,
              new PropertyChangedCallback(DebugOptionPropertyChanged)));

      public DebugOptions DebugOption
      {
        get { return (DebugOptions)GetValue(DebugOptionProperty); }
        set { SetValue(DebugOptionProperty, value); }
      }

      private static void DebugOptionPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
      {
        SiCDependencyDebugHelper debugHelper = sender as SiCDependencyDebugHelper;
        if (debugHelper != null)
        {
            DebugOptions newValue = (DebugOptions)args.NewValue;
        }
      }

      /// <summary>
      /// DumpStack appends the stack trace to the output line, while Break calls Debugger.Break;
      /// one option is chosen at a time.
      /// </summary>
      public enum DebugOptions
      {
        None = 0,
        DumpStack = 1,
        Break = 2
      }

      #endregion //DebugOption

      #region Value

      /// <summary>
      /// The value to wait for: output happens only when the watched property's current value
      /// equals this under Object.Equals.
      /// </summary>
      public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(object), typeof(SiCDependencyDebugHelper),
              new FrameworkPropertyMetadata(new PropertyChangedCallback(ValuePropertyChanged)));

      public Object Value
      {
        get { return GetValue(ValueProperty); }
        set { SetValue(ValueProperty, value); }
      }

      private static void ValuePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
      {
        SiCDependencyDebugHelper debugHelper = sender as SiCDependencyDebugHelper;
        if (debugHelper != null)
        {
            Object newValue = args.NewValue;
        }
      }

      #endregion Value

      #region Private Stuff


      public SiCDependencyDebugHelper()
            : base()
      { }

      /// <summary>
      /// Attaching happens in the PropertyName change callback, which runs after watchedObject is
      /// set; a null or empty name leaves the helper unattached.
      /// </summary>
      public SiCDependencyDebugHelper(DependencyObject obj, string propertyName, Object value)
            : base()
      {
        this.watchedObject = obj;
        this.Value = value;
        this.PropertyName = propertyName;
      }

      /// <summary>
      /// Subscribes at once to the given property and skips the name lookup; PropertyName stays
      /// unset.
      /// </summary>
      public SiCDependencyDebugHelper(DependencyObject obj, DependencyProperty property, Object value)
            : base()
      {
        this.watchedObject = obj;
        this.Value = value;
        AttachDescriptor(property);
      }

      private DependencyPropertyDescriptor descriptor;

      /// <summary>
      /// A given property is used as is; otherwise PropertyName is resolved on the watched object
      /// through SiCWpfTools.GetProperty, and an unknown name throws. The descriptor is taken for
      /// the object's runtime type.
      /// </summary>
      private void AttachDescriptor(DependencyProperty property)
      {
        if (this.descriptor != null)
        {
          throw new InvalidOperationException("Descriptor is attached");
        }

        if (watchedObject == null)
        {
          return;
        }

        if (property == null)
        {
          string propertyName = PropertyName;

          if (String.IsNullOrEmpty(propertyName))
          {
            return;
          }

          property = SiCWpfTools.GetProperty(watchedObject, propertyName);
          if (property == null)
          {
            throw new InvalidOperationException(String.Format(
              "Cannot find Property: PropertyName = '{0}', WatchedObject = '{1}'",
              propertyName, watchedObject));
          }
        }

        this.descriptor = DependencyPropertyDescriptor.FromProperty(property, watchedObject.GetType());
        this.descriptor.AddValueChanged(watchedObject, OnValueChanged);
      }

      private void DetachDescriptor()
      {
        if (descriptor != null)
        {
          // Removes with the same watchedObject the handler was added for; OnUIElementChanged
          // calls this before replacing watchedObject.
          descriptor.RemoveValueChanged(watchedObject, OnValueChanged);
          descriptor = null;
        }
      }

      /// <summary>
      /// sender is the object whose property changed, and its current value is read back through
      /// the descriptor. With Value set to Visibility.Collapsed on a Visibility watch, only changes
      /// to Collapsed are reported.
      /// </summary>
      private void OnValueChanged(object sender, EventArgs e)
      {
        Object value = Value;

        if (value == DependencyProperty.UnsetValue || CurrentEquals(sender as DependencyObject, value))
        {
            DebugOptions debugOption = DebugOption;
            OutputOptions outputOption = OutputOption;

            switch (outputOption)
            {
                case OutputOptions.TraceOutput:
                    System.Diagnostics.Trace.WriteLine(GetDebugText(value, debugOption));
                    break;

                case OutputOptions.StdOutput:
                    Console.WriteLine(GetDebugText(value, debugOption));
                    break;

                case OutputOptions.StdError:
                    Console.Error.WriteLine(GetDebugText(value, debugOption));
                    break;

                case OutputOptions.DebugOutput:
                    break;
            }

            // The Break check runs after the output is written, so the line appears before the
            // debugger stops.
            DebugOptions dbgOption = DebugOption;

            if (dbgOption == DebugOptions.Break)
            {
                System.Diagnostics.Debugger.Break();
            }
        }
      }

      /// <summary>
      /// Object.Equals compares boxed values through their own Equals, so equal numbers or enum
      /// values match even as separate boxes.
      /// </summary>
      private bool CurrentEquals(DependencyObject obj, Object value)
      {
        Object currentValue = descriptor.GetValue(obj);

        return Object.Equals(currentValue, value);
      }

      /// <summary>
      /// One line with the descriptor's property name, the element name from SiCWpfTools.GetName,
      /// the value and the local time to fractions of a second; DumpStack appends
      /// Environment.StackTrace on following lines.
      /// </summary>
      private string GetDebugText(Object value, DebugOptions debugOption)
      {
        string debugText = String.Format(
                  "Property = '{0}', Object = '{1}', Value = '{2}', TimeStamp = '{3:HH:mm:ss,ffff}'",
                  descriptor.Name, SiCWpfTools.GetName(watchedObject, true), value, DateTime.Now);

        if (debugOption == DebugOptions.DumpStack)
        {
          string stackTrace = Environment.StackTrace;
          debugText = debugText + Environment.NewLine + stackTrace;
        }

        return debugText;
      }

      #endregion Private Stuff
    }
}
