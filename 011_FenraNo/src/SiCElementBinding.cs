/*
 * Looks up a DependencyObject of type TElement relative to a base element, using the lookup
 * strategy chosen by EElementBindingSource, and reports each change of the found object through
 * the ElementChanged delegate. The constructor stores its inputs and tries once. If nothing is
 * found and the base is a UIElement, it retries after every LayoutUpdated and unhooks itself on
 * the first hit. With the RenderTarget source it also reruns the lookup whenever SiCRenderTarget
 * reports that its targets changed. UpdateVisualBinding is the single place where Result is
 * replaced and the notification raised.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using FenraNo.BackgroundEffect;
using FenraNo.Diagnostics;

namespace FenraNo
{
	/// <summary>
	/// Binding Element class. Find an Element with bindingSource and name an raise event if found.
	/// </summary>
	/// <typeparam name="TElement">Type of the Element to find.</typeparam>
	public class SiCElementBinding<TElement> where TElement : DependencyObject
	{
		#region Fields

		/// <summary>
		/// Backing field whose setter keeps the static RenderTargetsChanged subscription in step
		/// with whether the source is RenderTarget.
		/// </summary>
		private EElementBindingSource bindingSource;

		#endregion Fields

		#region Constructors

		/// <summary>
		/// Setup and find an Element an raise event when Element is found.
		/// </summary>
		/// <param name="baseElement">Search for binding relative to baseElement.</param>
		/// <param name="name">Search using Name.</param>
		/// <param name="bindingSource">Search for binding in bindingSource.</param>
		/// <param name="eventHandler">Is called when Element is found.</param>
		public SiCElementBinding(DependencyObject baseElement, string name,
			EElementBindingSource bindingSource = EElementBindingSource.Default, EventHandler<SiCObjectChangedEventArgs<TElement>> eventHandler = null)
		{
			this.BaseElement = baseElement;
			this.Name = name;
			this.BindingSource = bindingSource;
			// The handler is attached before the first lookup, so an element found right away is
			// already reported to it.
			if (eventHandler != null)
			{
				ElementChanged += eventHandler;
			}
			BindToInternal();
		}

		#endregion Constructors

		#region Events

		/// <summary>
		/// Handle ElementChanged Event if the found element changes.
		/// </summary>
		public EventHandler<SiCObjectChangedEventArgs<TElement>> ElementChanged;

		#endregion Events

		#region Properties

		public EElementBindingSource BindingSource
		{
			get
			{
				return bindingSource;
			}
			private set
			{
				// Returning on an unchanged value keeps the same handler from being subscribed
				// twice.
				if (bindingSource == value)
				{
					return;
				}
				if (value == EElementBindingSource.RenderTarget)
				{
					SiCRenderTarget.RenderTargetsChanged += new EventHandler(SiCRenderTarget_RenderTargetsChanged);
				}
				else if (bindingSource == EElementBindingSource.RenderTarget)
				{
					// Removing with a new delegate works because delegates compare equal by target
					// and method.
					SiCRenderTarget.RenderTargetsChanged -= new EventHandler(SiCRenderTarget_RenderTargetsChanged);
				}
				bindingSource = value;
			}
		}

		/// <summary>
		/// Visual Tree, in which to search.
		/// </summary>
		public DependencyObject BaseElement { get; private set; }

		/// <summary>
		/// Found Element.
		/// </summary>
		protected TElement Result { get; private set; }

		#endregion Properties

		#region Methods

		/// <summary>
		/// Returns true when the first lookup succeeds; otherwise it leaves a LayoutUpdated handler
		/// that keeps retrying. A base that is not a UIElement gets no layout retry.
		/// </summary>
		private bool BindToInternal()
		{
			if (UpdateVisualBinding())
			{
				return true;
			}
			var uie = BaseElement as UIElement;
			if (uie != null)
			{
				uie.LayoutUpdated += new EventHandler(uie_LayoutUpdated);
			}
			return false;
		}

		/// <summary>
		/// Returns null both for a null input and for an object of another type, so a name match of
		/// the wrong type counts as not found.
		/// </summary>
		private TElement ConvertToElement(DependencyObject obj)
		{
			if (obj == null)
			{
				return default(TElement);
			}
			TElement element = obj as TElement;
			return element;
		}

		/// <summary>
		/// Default searches by name from the base. VisualTree searches down from the root visual of
		/// the base's PresentationSource, so the base must be connected to one. Template resolves
		/// the name in the ControlTemplate of the base's templated parent. RenderTarget asks
		/// SiCRenderTarget by name, using "#0" when Name is null. Failed checks return null rather
		/// than throwing.
		/// </summary>
		protected virtual TElement FindElement()
		{
			if (BaseElement == null)
			{
				return default(TElement);
			}

			switch (BindingSource)
			{
				case EElementBindingSource.Default:
					return ConvertToElement(SiCWpfTools.FindName(Name, BaseElement));
				case EElementBindingSource.LogicalTree:
				case EElementBindingSource.VisualTree:
					PresentationSource source = PresentationSource.FromDependencyObject(BaseElement);
					if (source == null)
					{
						return default(TElement);
					}
					var rootVisual = source.RootVisual;
					if (rootVisual == null)
					{
						return default(TElement);
					}
					switch (BindingSource)
					{
						case EElementBindingSource.LogicalTree:
							throw new NotImplementedException("EElementBindingSource.LogicalTree not implemented");
						case EElementBindingSource.VisualTree:
							return ConvertToElement(SiCVisualTreeTools.FindChild(rootVisual, Name));
					}
					break;
				case EElementBindingSource.Template:
					var fe = BaseElement as FrameworkElement;
					if (fe == null)
					{
						if (SiCLogger.IsDevelopmentLoggingEnabled)
						{
							SiCDebugHelper.ErrorWithSource(this.GetType().Name, "Target is not a FrameworkElement");
						}
						return default(TElement);
					}
					// Names inside a control template belong to that template, so the name is
					// resolved against it with the parent control as the templated parent.
					Control c = fe.TemplatedParent as Control;
					if (c == null)
					{
						if (SiCLogger.IsDevelopmentLoggingEnabled)
						{
							SiCDebugHelper.ErrorWithSource(this.GetType().Name, "Target.TemplatedParent is null or not a Control");
						}
						return default(TElement);
					}
					ControlTemplate template = c.Template;
					if (template == null)
					{
						if (SiCLogger.IsDevelopmentLoggingEnabled)
						{
							SiCDebugHelper.ErrorWithSource(this.GetType().Name, "Target.TemplatedParent has not a Template");
						}
						return default(TElement);
					}
					return ConvertToElement(template.FindName(Name, c) as DependencyObject);

				case EElementBindingSource.RenderTarget:
					return ConvertToElement(SiCRenderTarget.GetRenderTargetByName(Name ?? "#0"));

			}
			return default(TElement);
		}

		/// <summary>
		/// Search for Element an invoke ElementChanged with changes.
		/// </summary>
		/// <returns>True if Element is found.</returns>
		protected bool UpdateVisualBinding()
		{
			if (BaseElement == null)
			{
				return false;
			}

			// Result is replaced and ElementChanged raised only when the lookup yields a different
			// instance: finding A and then A again raises nothing, while A and then null raises
			// (A, null) and returns false.
			TElement newElement = FindElement();
			if (newElement == Result)
			{
				return (Result != null);
			}
			TElement oldElement = Result;
			Result = newElement;
			this.OnElementChanged(oldElement, Result);
			return (Result != null);
		}

		private void SiCRenderTarget_RenderTargetsChanged(object sender, EventArgs e)
		{
			UpdateVisualBinding();
		}

		/// <summary>
		/// Runs after each layout pass until a lookup succeeds. Because LayoutUpdated fires often,
		/// unhooking on the first hit stops the repeated searches.
		/// </summary>
		private void uie_LayoutUpdated(object sender, EventArgs e)
		{
			if (UpdateVisualBinding())
			{
				UIElement uie = BaseElement as UIElement;
				if (uie != null)
				{
					uie.LayoutUpdated -= new EventHandler(uie_LayoutUpdated);
				}
			}
		}

		#endregion Methods

		#region ITarget Members

		/// <summary>
		/// Search element in BaseElement visual tree.
		/// </summary>
		public string Name
		{
			get;
			private set;
		}

		/// <summary>
		/// ElementChanged is a public delegate field, so the null check covers the case with no
		/// subscribers; the sender is this binding.
		/// </summary>
		protected virtual void OnElementChanged(TElement oldElement, TElement newElement)
		{
			if (ElementChanged != null)
			{
				ElementChanged(this, new SiCObjectChangedEventArgs<TElement>(oldElement, newElement));
			}
		}

		#endregion ITarget Members
	}
}
