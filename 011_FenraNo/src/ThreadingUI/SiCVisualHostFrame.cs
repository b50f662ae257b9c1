/*
 * Builds the hosted content visual from a type and a style. The type is ContentType, or the
 * TargetType of ContentStyle when ContentType is null. CreateContent creates an instance of that
 * type, applies the style, then applies each Setter in ContentSetters. Changes to either property
 * go through UpdateTypeAndStyle: it calls ReCreateContent when the resolved type changes, and
 * otherwise only reapplies the new style on the existing content's dispatcher. The attached
 * IsRootElementMeasureable flag is passed on to the SiCVisualTargetPresentationSource that
 * presents a visual.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Threading;
using System.Reflection;
using System.ComponentModel;
using System.Windows.Data;
using FenraNo.Diagnostics;

namespace FenraNo.ThreadingUI
{
	[StyleTypedProperty(Property = "ContentStyle", StyleTargetType = typeof(Control))]
	public class SiCVisualHostFrame : SiCVisualHostFrameBase
	{
		public static readonly DependencyProperty ContentStyleProperty =
			DependencyProperty.Register("ContentStyle", 
				typeof(Style), 
				typeof(SiCVisualHostFrame),
				new FrameworkPropertyMetadata(OnContentStyleChanged));

        /// <summary>
        /// These hold the resolved type and style that CreateContent reads; the type may come from
        /// the style's TargetType, so it can differ from the ContentType property.
        /// </summary>
        private Style _contentStyle;
        private Type _contentType;

		[Category("Appearance")]
		[Description("Gibt den Style des Content-Controls an. Der Style muß in Abhängigkeit von App.xaml oder Generic.xaml definiert sein.")]
		public Style ContentStyle
		{
			get { return (Style)GetValue(ContentStyleProperty); }
			set { SetValue(ContentStyleProperty, value); }
		}

		/// <summary>
		/// Passes ContentType as it stands, so while ContentType is null the new style's TargetType
		/// decides which type gets created.
		/// </summary>
		private static void OnContentStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var thisInstance = (SiCVisualHostFrame)d;
			thisInstance.UpdateTypeAndStyle(thisInstance.ContentType, (Style)e.NewValue);
		}

		public static readonly DependencyProperty ContentTypeProperty =
			DependencyProperty.Register("ContentType",
				typeof(Type),
				typeof(SiCVisualHostFrame),
				new FrameworkPropertyMetadata(null, ContentTypePropertyChanged));

		[Category("Appearance")]
		[Description("Gibt den Type des Content-Controls an. Wenn kein Type angegeben wird, wird der TargetType aus dem ContentStyle verwendet.")]
		public Type ContentType
		{
			get
			{
				return (Type)GetValue(ContentTypeProperty);
			}
			set
			{
				SetValue(ContentTypeProperty, value);
			}
		}

		/// <summary>
		/// Non-Visual types are rejected because CreateContent casts the instance to Visual, while
		/// null falls back to the style's TargetType. When the exception leaves SetValue, the
		/// property already holds the rejected type and _contentType keeps its old value.
		/// </summary>
		private static void ContentTypePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			var thisInstance = (SiCVisualHostFrame)sender;
			var type = (Type)args.NewValue;

			if(type != null && !typeof(Visual).IsAssignableFrom(type))
				throw new InvalidCastException(String.Format("Cannot cast {0}-Type to Visual-Type", type.FullName));
            
            thisInstance.UpdateTypeAndStyle(type, thisInstance.ContentStyle);
		}

		/// <summary>
		/// Wenn true wird der Content im Thread des Hosts und nicht in einem eigenen Thread erzeugt.
		/// </summary>
		public static readonly DependencyProperty UseHostThreadProperty =
			DependencyProperty.Register("UseHostThread",
				typeof(bool),
				typeof(SiCVisualHostFrame),
				new FrameworkPropertyMetadata(false, UseHostThreadPropertyChanged));

		public bool UseHostThread
		{
			get { return (bool)GetValue(UseHostThreadProperty); }
			set { SetValue(UseHostThreadProperty, value); }
		}

		/// <summary>
		/// Calls ReCreateContent on each change of the flag.
		/// </summary>
		private static void UseHostThreadPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			var thisInstance = (SiCVisualHostFrame)sender;
			thisInstance.ReCreateContent();
		}

		/// <summary>
		/// Returns null when no type is resolved, and Activator.CreateInstance needs a public
		/// parameterless constructor. Setters run after the style, so their local values win: a
		/// style Width of 100 and a setter Width of 50 give 50.
		/// </summary>
		protected override Visual CreateContent()
		{
			if(_contentType == null)
				return null;

			var control = (Visual)Activator.CreateInstance(_contentType);
			var style = _contentStyle;
			if(style != null && control is FrameworkElement)
				((FrameworkElement)control).Style = style;
			if(_setters != null)
				ProcessSetters(control, _setters);

			return control;
		}

		/// <summary>
		/// Only Setter entries are applied and other SetterBase kinds are skipped; a BindingBase
		/// value becomes a binding, and any other value is set locally.
		/// </summary>
		private static void ProcessSetters(DependencyObject d, IEnumerable<SetterBase> setters)
		{
			foreach(var item in setters)
			{
				var setter = item as Setter;
				if(setter != null)
				{
					if(setter.Value is BindingBase)
						BindingOperations.SetBinding(d, setter.Property, (BindingBase)setter.Value);
					else
						d.SetValue(setter.Property, setter.Value);
				}
			}
		}
        
        protected override bool CreateInHostThread
		{
			get { return UseHostThread || SiCDebugHelper.IsInDesigner; }
		}

		/// <summary>
		/// The style is compared by reference before _contentStyle is overwritten. For example,
		/// with ContentType null, style A targeting Button resolves Button and recreates the
		/// content. Style B, also targeting Button, keeps the type, so it is set on the existing
		/// element through that element's dispatcher. The lambda reads _contentStyle when it runs,
		/// so it applies the newest style.
		/// </summary>
		private void UpdateTypeAndStyle(Type type, Style style)
		{
            var isFrameworkElementNew = !ReferenceEquals(_contentStyle, style);
            _contentStyle = style;

			if(type == null && _contentStyle != null)
				type = _contentStyle.TargetType;
            
			if(_contentType != type)
			{
				_contentType = type;
				ReCreateContent();
			}
			else if(isFrameworkElementNew && type != null)
			{
				var fe = ContentVisual as FrameworkElement;
				if(fe != null)
				{
					fe.Dispatcher.BeginInvoke(new Action(() => 
					{
						fe.Style = _contentStyle;
					}));
				}
			}
		}

		/// <summary>
		/// ContentSetters creates this on first access; while it is null, CreateContent applies no
		/// setters.
		/// </summary>
		private SetterBaseCollection _setters;

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public SetterBaseCollection ContentSetters
		{
			get
			{
				if(_setters == null)
					_setters = new SetterBaseCollection();

				return _setters;
			}
		}

		/// <summary>
		/// The default is true; the callback passes a change only to a visual that is already
		/// presented by a SiCVisualTargetPresentationSource.
		/// </summary>
		public static readonly DependencyProperty IsRootElementMeasureableProperty =
			DependencyProperty.RegisterAttached("IsRootElementMeasureable",
				typeof(bool),
				typeof(SiCVisualHostFrame),
				new FrameworkPropertyMetadata(true, IsRootElementMeasureablePropertyChanged));

		public static bool GetIsRootElementMeasureable(Visual obj)
		{
			return (bool)obj.GetValue(IsRootElementMeasureableProperty);
		}

		public static void SetIsRootElementMeasureable(Visual obj, bool value)
		{
			obj.SetValue(IsRootElementMeasureableProperty, value);
		}

		private static void IsRootElementMeasureablePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			var visual = sender as Visual;
			if(visual == null)
				return;

			var ps = PresentationSource.FromVisual(visual) as SiCVisualTargetPresentationSource;
			if(ps != null)
				ps.IsRootElementMeasureable = (bool)args.NewValue;
		}
	}
}
