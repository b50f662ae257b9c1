using System;
using System.Reflection;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Controls;

using System.Windows.Media;
using System.Runtime.CompilerServices;

using FenraNo.Diagnostics;

namespace FenraNo.BackgroundEffect
{
    /// <summary>
    /// A Markup Extension that is used to bind a property to a GraphicsObject in the VisualTree of an UIElement.
    /// </summary>
    public abstract class SiCVisualBindingExtensionBase<T> : MarkupExtension
    {
        #region constructors
        /// <summary>
        /// Default constructor.
        /// </summary>
        public SiCVisualBindingExtensionBase()
        {
        }

        /// <summary>
        /// Only constructor that sets Name property.
        /// </summary>
        public SiCVisualBindingExtensionBase(string name)
        {
            Name = name;
        }
        #endregion constructors

        #region public properties
        /// <summary>
        /// Gets or sets the name of the object to search for.
        /// </summary>
        [ConstructorArgument("name")]
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating where the object's name is registered.
        /// </summary>
        public EVisualBindingSource BindingSource
        {
            get
            {
                return bindingSource;
            }
            set
            {
                if (bindingSource == value)
                {
                    return;
                }
                if (value == EVisualBindingSource.RenderTarget)
                {
                    SiCRenderTarget.RenderTargetsChanged += SiCRenderTarget_RenderTargetsChanged;
                }
                else if (bindingSource == EVisualBindingSource.RenderTarget)
                {
                    SiCRenderTarget.RenderTargetsChanged -= SiCRenderTarget_RenderTargetsChanged;
                }
                bindingSource = value;
            }
        }
        #endregion public properties

        #region protected methods
        /// <summary>
        /// An abstract method that returns the actual result.
        /// </summary>
        /// <param name="visual">The FrameworkElement in the tree that has a name that is set by the constructor..</param>
        /// <returns></returns>
        protected abstract T ProccessVisual(Visual visual);
        #endregion protected methods

        /// <summary>
        /// Returns an object that is to be registered as TargetProperty in InitializeSource.
        /// </summary>
        /// <param name="serviceProvider">Provides services for the MarkupExtension.</param>
        /// <returns></returns>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            ServiceProvider = serviceProvider;
            IProvideValueTarget pvt = serviceProvider.GetService(typeof(IProvideValueTarget)) as IProvideValueTarget;
            if (!(pvt.TargetObject is DependencyObject))
            {
                return this;
            }
            if (pvt.TargetProperty == null)
            {
                throw new InvalidOperationException(this.GetType().FullName + ": TargetProperty is not set");
            }
            BindToInternal(pvt.TargetObject as DependencyObject, pvt.TargetProperty);
            return result;
        }

        /// <summary>
        /// If the load-sequence of markup allows to use markup extensions, this method may be called to avoid using the MarkupExtension Mechanism
        /// Sample Usage: new SiCVisualBinding("name", BindingSource = EVisualBindingSource.VisualTree).BindTo(sicEffect, sicEffect.PropertyName);
        /// </summary>
        /// <param name="target">Object to bind to.</param>
        /// <param name="dp">Property to bind to.</param>
        public void BindTo(DependencyObject target, DependencyProperty dp)
        {
            if (target == null)
            {
                throw new ArgumentNullException("target");
            }
            if (dp == null)
            {
                throw new ArgumentNullException("dp");
            }
            if (TargetObject != null)
            {
                throw new InvalidOperationException(string.Format("This {0} object is allready bound", this.GetType().Name));
            }
            BindToInternal(target, dp);
        }

        /// <summary>
        /// If the load-sequence of markup allows to use markup extensions, this method may be called to avoid using the MarkupExtension Mechanism
        /// Sample Usage: new SiCVisualBinding("name", BindingSource = EVisualBindingSource.VisualTree).BindTo(sicEffect, typeof(SomeClass).GetProperty("PropertyName"));
        /// </summary>
        /// <param name="target">Object to bind to.</param>
        /// <param name="propertyInfo">Property to bind to.</param>
        public void BindTo(DependencyObject target, PropertyInfo propertyInfo)
        {
            if (target == null)
            {
                throw new ArgumentNullException("target");
            }
            if (propertyInfo == null)
            {
                throw new ArgumentNullException("dp");
            }
            if (TargetObject != null)
            {
                throw new InvalidOperationException(string.Format("This {0} object is allready bound", this.GetType().Name));
            }
            BindToInternal(target, propertyInfo);
        }

        /// <summary>
        /// Binds a property of an object to a Visual in the VisualTree
        /// </summary>
        /// <param name="target">Object to bind to.</param>
        /// <param name="prop">Property to bind to.</param>
        /// <returns></returns>
        private bool BindToInternal(DependencyObject target, object prop)
        {
            Type type = null;
            var dp = prop as DependencyProperty;
            if (dp != null)
            {
                type = dp.PropertyType;
            }
            else
            {
                var info = prop as PropertyInfo;
                if (info != null)
                {
                    type = info.PropertyType;
                }
            }
            if (type == null)
            {
                throw new InvalidOperationException(String.Format("{0}: TargetProperty has wrong Type.", this.GetType().FullName));
            }
            if (!type.IsAssignableFrom(typeof(T)))
            {
                throw new InvalidOperationException(string.Format("{0}: TargetProperty is not a {1} - Type", this.GetType().FullName, typeof(T).Name));
            }
            TargetProperty = prop;
            TargetObject = target;
            var fe = target as FrameworkElement;
            if (fe != null)
            {
                fe.Loaded += fe_Loaded;
                fe.Unloaded += fe_Unloaded;
            }
            if (UpdateVisualBinding())
            {
                return true;
            }
            var uie = target as UIElement;
            if (uie != null)
            {
                uie.LayoutUpdated += uie_LayoutUpdated;
            }
            return false;
        }

        /// <summary>
        /// Add a UIElement to the VisualTree after initialization.
        /// Redo the binding process.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void uie_LayoutUpdated(object sender, EventArgs e)
        {
            if (UpdateVisualBinding())
            {
                var uie = TargetObject as UIElement;
                if (uie != null)
                {
                    uie.LayoutUpdated -= uie_LayoutUpdated;
                }
            }
        }

        /// <summary>
        /// Performs the actual search and binding
        /// </summary>
        /// <returns>true if property type is declared correct and source is found</returns>
        protected bool UpdateVisualBinding()
        {
            if (TargetObject == null)
            {
                return false;
            }

            result = ProccessVisual(FindVisual());
            if (TargetProperty is DependencyProperty)
            {
                var dp = TargetProperty as DependencyProperty;
                TargetObject.SetValue(dp, result);
                return result != null;
            }
            else
            {
                var info = TargetProperty as PropertyInfo;
                if (info != null)
                {
                    info.SetValue(TargetObject, result, null);
                }
            }
            return result != null;
        }

        /// <summary>
        /// if render target changed, search again
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SiCRenderTarget_RenderTargetsChanged(object sender, EventArgs e)
        {
            UpdateVisualBinding();
        }

        /// <summary>
        /// Stops listening to render target changes while the target is unloaded.
        /// </summary>
        private void fe_Unloaded(object sender, RoutedEventArgs e)
        {
            if (bindingSource == EVisualBindingSource.RenderTarget)
            {
                SiCRenderTarget.RenderTargetsChanged -= SiCRenderTarget_RenderTargetsChanged;
            }
        }

        /// <summary>
        /// Resumes listening to render target changes when the target is loaded again.
        /// </summary>
        private void fe_Loaded(object sender, RoutedEventArgs e)
        {
            if (bindingSource == EVisualBindingSource.RenderTarget)
            {
                SiCRenderTarget.RenderTargetsChanged -= SiCRenderTarget_RenderTargetsChanged;
                SiCRenderTarget.RenderTargetsChanged += SiCRenderTarget_RenderTargetsChanged;
                UpdateVisualBinding();
            }
        }

        /// <summary>
        /// Looks for the FrameworkElement with the given name
        /// </summary>
        /// <returns>FrameworkElement with given name or null if no such object was not found</returns>
        protected virtual Visual FindVisual()
        {
            if (TargetObject == null)
            {
                return null;
            }

            switch (BindingSource)
            {
                case EVisualBindingSource.Default:
                    return SiCWpfTools.FindName(Name, TargetObject) as Visual;
                case EVisualBindingSource.LogicalTree:
                case EVisualBindingSource.VisualTree:
                    {
                        PresentationSource source = PresentationSource.FromDependencyObject(TargetObject);
                        if (source == null)
                        {
                            return null;
                        }
                        Visual root = source.RootVisual;
                        if (root == null)
                        {
                            return null;
                        }
                        switch (BindingSource)
                        {
                            case EVisualBindingSource.LogicalTree:
                                throw new NotImplementedException("EVisualBindingSource.LogicalTree not implemented");
                            case EVisualBindingSource.VisualTree:
                                return SiCVisualTreeTools.FindChild(root, Name) as Visual;
                        }
                    }
                    break;
                case EVisualBindingSource.Template:
                    {
                        FrameworkElement fe = TargetObject as FrameworkElement;
                        if (fe == null)
                        {
                            if (SiCLogger.IsDevelopmentLoggingEnabled)
                            {
                                SiCDebugHelper.ErrorWithSource(this.GetType().Name, "Target is not a FrameworkElement");
                            }
                            return null;
                        }
                        Control c = fe.TemplatedParent as Control;
                        if (c == null)
                        {
                            if (SiCLogger.IsDevelopmentLoggingEnabled)
                            {
                                SiCDebugHelper.ErrorWithSource(this.GetType().Name, "Target.TemplatedParent is null or not a Control");
                            }
                            return null;
                        }
                        //Crashed when templatedParent not initilized into the visual tree, when FindVisual() called from ProvideValue()
                        ControlTemplate ctrl = c.Template;
                        if (ctrl == null)
                        {
                            if (SiCLogger.IsDevelopmentLoggingEnabled)
                            {
                                SiCDebugHelper.ErrorWithSource(this.GetType().Name, "Target.TemplatedParent has not a Template");
                            }
                            return null;
                        }
                        return ctrl.FindName(Name, c) as Visual;
                    }
                case EVisualBindingSource.RenderTarget:
                    {
                        return SiCRenderTarget.GetRenderTargetByName(Name ?? "#0");
                    }
            }
            return null;
        }

        /// <summary>
        /// Gets the result that is technically assigned to the TargetProperty.
        /// </summary>
        protected T Result
        {
            get
            {
                return result;
            }
        }
        #region private fields
        private EVisualBindingSource bindingSource;
        private T result;
        #endregion private fields
        #region protected members
        /// <summary>
        /// Gets or sets the ServiceProvider in ProvideValue.
        /// </summary>
        protected IServiceProvider ServiceProvider
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the object that is registered as TargetObject in ProvideValue.
        /// </summary>
        protected DependencyObject TargetObject
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the object that is registered as TargetProperty in ProvideValue.
        /// </summary>
        protected object TargetProperty
        {
            get;
            private set;
        }
        #endregion protected members
    }
}
