/*
 * Draws a copy of the visual set in Visual through an internal VisualBrush or BitmapCacheBrush,
 * layered between optional Background and Foreground fills. Changes to Visual, RenderBrushType,
 * RenderOptions or Clip all lead to OnVisualChanged. That method uses ShouldWorking to decide
 * whether the brush exists, binds it to the source, and hooks the source's LayoutUpdated and
 * SizeChanged events so layout is redone when the source changes size. Measure takes the source's
 * desired size and shifts this element's margin by Location. Arrange maps the source's bounds into
 * the space of the common ancestor to set the VisualBrush viewbox. Each instance that gains a
 * visual parent joins a static list, which GetRenderTargetByName searches.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace FenraNo.BackgroundEffect
{
    /// <summary>
    /// Control that is used to draw the source visual.
    /// </summary>
    public class SiCRenderTarget : FrameworkElement
    {
        /// <summary>
        /// Default value of LocationProperty: the origin, so the copy starts unshifted.
        /// </summary>
        private static readonly Point location = new Point(0, 0);

        /// <summary>
        /// Non-null exactly while the target is working (see IsWorking); it is created, replaced
        /// and dropped only in OnVisualChanged.
        /// </summary>
        private Brush internalBrush;

        /// <summary>
        /// Transform from the source to the common ancestor, recomputed on each arrange pass.
        /// </summary>
        private Transform oldTransformToRoot;

        /// <summary>
        /// Shared by all instances and created lazily through RenderTargets. It holds targets in
        /// the order they gained a visual parent, which the "#first", "#last" and "#n" names rely
        /// on.
        /// </summary>
        private static List<SiCRenderTarget> renderTargets;

        /// <summary>
        /// A new value runs VisualPropertyChanged, which detaches from the old source and attaches
        /// the brush and handlers to the new one.
        /// </summary>
        public static readonly DependencyProperty VisualProperty =
            DependencyProperty.Register("Visual", typeof(Visual), typeof(SiCRenderTarget),
            new FrameworkPropertyMetadata(null, new PropertyChangedCallback(VisualPropertyChanged)));

        /// <summary>
        /// Reuses Panel.Background with this class as an extra owner. Assigning a different brush
        /// re-renders; the SubPropertiesDoNotAffectRender flag means changes inside the brush do
        /// not invalidate rendering through this metadata.
        /// </summary>
        public static readonly DependencyProperty BackgroundProperty =
            Panel.BackgroundProperty.AddOwner(typeof(SiCRenderTarget),
            new FrameworkPropertyMetadata(Panel.BackgroundProperty.DefaultMetadata.DefaultValue, FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.SubPropertiesDoNotAffectRender));

        /// <summary>
        /// Painted last, over the source copy, with the same render flags as Background.
        /// </summary>
        public static readonly DependencyProperty ForegroundProperty =
            DependencyProperty.Register("Foreground", typeof(Brush), typeof(SiCRenderTarget),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.SubPropertiesDoNotAffectRender));

        /// <summary>
        /// Defaults to VisualBrush; a change rebuilds the internal brush with the matching type.
        /// </summary>
        public static readonly DependencyProperty RenderBrushTypeProperty =
            DependencyProperty.Register("RenderBrushType", typeof(SiERenderBrushType), typeof(SiCRenderTarget), new FrameworkPropertyMetadata(SiERenderBrushType.VisualBrush, new PropertyChangedCallback(RenderBrushTypePropertyChanged)));

        /// <summary>
        /// Defaults to RenderEver; together with Clip it decides ShouldWorking.
        /// </summary>
        public static readonly DependencyProperty RenderOptionsProperty =
            DependencyProperty.Register("RenderOptions", typeof(SiCRenderTargetOptions), typeof(SiCRenderTarget), new FrameworkPropertyMetadata(SiCRenderTargetOptions.RenderEver, new PropertyChangedCallback(RenderOptionsPropertyChanged)));

        /// <summary>
        /// Registered with AffectsMeasure because MeasureOverride turns Location into a margin
        /// offset.
        /// </summary>
        public static readonly DependencyProperty LocationProperty =
            DependencyProperty.Register("Location", typeof(Point), typeof(SiCRenderTarget), new FrameworkPropertyMetadata(location, FrameworkPropertyMetadataOptions.AffectsMeasure));

        #region Properties and DependencyProperties Callback

        public SiCRenderTarget()
            : base()
        {}

        public Visual Visual
        {
            get { return (Visual)GetValue(VisualProperty); }
            set { SetValue(VisualProperty, value); }
        }

        private static void VisualPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCRenderTarget layer = sender as SiCRenderTarget;
            // Reference comparison, so assigning the same visual again does nothing.
            if (layer != null && args.OldValue != args.NewValue)
            {
                layer.OnVisualChanged((Visual)args.OldValue, (Visual)args.NewValue);
            }
        }

        /// <summary>
        /// Detaches from oldVisual, then keeps, replaces or drops the brush, then attaches to
        /// newVisual. Other callbacks pass the same visual as both arguments to rebuild after an
        /// option change, and OnVisualParentChanged passes null as the new visual to release
        /// everything.
        /// </summary>
        private void OnVisualChanged(Visual oldVisual, Visual newVisual)
        {
            // Unhooking first means a call with the same visual for both arguments never stacks a
            // second LayoutUpdated or SizeChanged handler.
            if (oldVisual != null)
            {
                UIElement element = oldVisual as UIElement;
                if (element != null)
                {
                    element.LayoutUpdated -= new EventHandler(Visual_LayoutUpdated);
                    FrameworkElement feOldVisaual = element as FrameworkElement;
                    if (feOldVisaual != null)
                    {
                        feOldVisaual.SizeChanged -= new SizeChangedEventHandler(Visual_SizeChanged);
                    }
                }
                // The live brush stops referencing the old source before it is reused or
                // discarded.
                if (internalBrush is BitmapCacheBrush)
                {
                    ((BitmapCacheBrush)internalBrush).Target = null;
                }
                else if (internalBrush is VisualBrush)
                {
                    ((VisualBrush)internalBrush).Visual = null;
                }
            }

            bool visible = this.ShouldWorking;
            // && binds tighter than ||, so the brush is dropped when the target should not work,
            // or when its type differs from BrushType. For example, switching RenderBrushType from
            // VisualBrush to BitmapCacheBrush drops the VisualBrush here, and the next block
            // creates a BitmapCacheBrush.
            if (!visible || internalBrush != null && internalBrush.GetType() != BrushType)
            {
                internalBrush = null;
            }
            if (visible)
            {
                if (internalBrush == null)
                {
                    // BrushType yields only VisualBrush or BitmapCacheBrush, and both have
                    // parameterless constructors.
                    internalBrush = (Brush)Activator.CreateInstance(BrushType);

                    // initialse parameters of the new brush
                    VisualBrush vb = internalBrush as VisualBrush;
                    if (vb != null)
                    {
                        // Natural size with absolute units means the Viewport and Viewbox set in
                        // ArrangeOverride are in device-independent pixels, not fractions of the
                        // bounding box.
                        vb.Stretch = Stretch.None;
                        vb.ViewportUnits = BrushMappingMode.Absolute;
                        vb.ViewboxUnits = BrushMappingMode.Absolute;
                    }
                }
                if (internalBrush is BitmapCacheBrush)
                {
                    ((BitmapCacheBrush)internalBrush).Target = newVisual;
                }
                else if (internalBrush is VisualBrush)
                {
                    ((VisualBrush)internalBrush).Visual = newVisual;
                }
                // Handlers are attached only while working, so an inactive target does not react
                // to the source's layout.
                UIElement element = newVisual as UIElement;
                if (element != null)
                {
                    element.LayoutUpdated += new EventHandler(Visual_LayoutUpdated);
                    FrameworkElement fe = element as FrameworkElement;
                    if (fe != null)
                    {
                        fe.SizeChanged += new SizeChangedEventHandler(Visual_SizeChanged);
                    }
                }
            }
            // Requested on every path, so MeasureOverride reads the new brush state and Location
            // margin.
            this.InvalidateMeasure();
        }

        private void Visual_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            this.InvalidateMeasure();
        }

        /// <summary>
        /// LayoutUpdated fires for layout passes anywhere in the tree. Measure is invalidated only
        /// when the source has a non-empty render size that differs from this element's, so an
        /// unchanged size does not trigger another pass.
        /// </summary>
        private void Visual_LayoutUpdated(object sender, EventArgs e)
        {
            FrameworkElement fe = Visual as FrameworkElement;
            if (fe != null)
            {
                Size size = fe.RenderSize;
                if (!size.IsEmpty && size != this.RenderSize)
                {
                    this.InvalidateMeasure();
                }
            }
        }

        public Brush Background
        {
            get { return (Brush)GetValue(BackgroundProperty); }
            set { SetValue(BackgroundProperty, value); }
        }

        private static void BackgroundPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCRenderTarget layer = sender as SiCRenderTarget;
            if (layer != null)
            {
                Brush newValue = (Brush)args.NewValue;
            }
        }

        public Brush Foreground
        {
            get { return (Brush)GetValue(ForegroundProperty); }
            set { SetValue(ForegroundProperty, value); }
        }

        private static void ForegroundPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCRenderTarget layer = sender as SiCRenderTarget;
            if (layer != null)
            {
                Brush newValue = (Brush)args.NewValue;
            }
        }

        public SiERenderBrushType RenderBrushType
        {
            get { return (SiERenderBrushType)GetValue(RenderBrushTypeProperty); }
            set { SetValue(RenderBrushTypeProperty, value); }
        }

        private static void RenderBrushTypePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCRenderTarget layer = sender as SiCRenderTarget;
            if (layer != null && args.OldValue != args.NewValue)
            {
                Visual visual = layer.Visual;
                // Passing the current visual as both old and new makes OnVisualChanged discard the
                // brush of the old type and create one of the new type.
                layer.OnVisualChanged(visual, visual);
            }
        }

        public SiCRenderTargetOptions RenderOptions
        {
            get { return (SiCRenderTargetOptions)GetValue(RenderOptionsProperty); }
            set { SetValue(RenderOptionsProperty, value); }
        }

        private static void RenderOptionsPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCRenderTarget layer = sender as SiCRenderTarget;
            if (layer != null)
            {
                SiCRenderTargetOptions newValue = (SiCRenderTargetOptions)args.NewValue;
                // Rebuilds only when the new options flip the working state. For example, going
                // from RenderEver to RenderOnlyOnClip while Clip is set keeps the target working,
                // so nothing happens.
                if ((SiCRenderTargetOptions)args.OldValue != (SiCRenderTargetOptions)args.NewValue && layer.ShouldWorking != layer.IsWorking)
                {
                    Visual visual = layer.Visual;
                    layer.OnVisualChanged(visual, visual);
                }
            }
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            // Clip counts only under RenderOnlyOnClip. Setting or clearing it rebuilds the brush
            // when that changes ShouldWorking relative to IsWorking.
            if (e.Property == UIElement.ClipProperty && IsWorking != ShouldWorking)
            {
                Visual visual = this.Visual;
                this.OnVisualChanged(visual, visual);
            }
        }

        private Type BrushType
        {
            get
            {
                // Any value other than the two listed falls back to VisualBrush.
                switch (RenderBrushType)
                {
                    case SiERenderBrushType.VisualBrush:
                        return typeof(VisualBrush);

                    case SiERenderBrushType.BitmapCacheBrush:
                        return typeof(BitmapCacheBrush);

                    default:
                        return typeof(VisualBrush);
                }
            }
        }

        /// <summary>
        /// Location of the top-left cornet relative to its parent.
        /// </summary>
        [Category("Layout")]
        public Point Location
        {
            get { return (Point)GetValue(LocationProperty); }
            set { SetValue(LocationProperty, value); }
        }

        /// <summary>
        /// Only a getter is exposed and the property is hidden from designers, because
        /// MeasureOverride writes base.Margin itself and would overwrite a margin set from outside.
        /// </summary>
        [Browsable(false)]
        public new Thickness Margin
        {
            get { return base.Margin; }
        }

        #endregion Properties and DependencyProperties Callback

        /// <summary>
        /// While working with a FrameworkElement source, this element takes the source's margin
        /// shifted by Location and reports the source's DesiredSize. For example, with source
        /// margin Left 10, Right 5 and Location (3,4), the result is Left 13, Right 2, Top +4,
        /// Bottom −4. The copy moves by (3,4) while the total horizontal and vertical margin stays
        /// the same.
        /// </summary>
        protected override Size MeasureOverride(Size availableSize)
        {
            if (internalBrush != null)
            {
                FrameworkElement fe = Visual as FrameworkElement;
                if (fe != null)
                {
                    Point location = this.Location;
                    Thickness margin = fe.Margin;
                    margin.Left += location.X;
                    margin.Top += location.Y;
                    margin.Right -= location.X;
                    margin.Bottom -= location.Y;
                    base.Margin = margin;
                    // DesiredSize comes from the source's own last measure; this element does not
                    // measure the source.
                    return fe.DesiredSize;
                }
                else
                {
                    UIElement element = Visual as UIElement;
                    if (element != null)
                    {
                        return element.DesiredSize;
                    }
                }
            }
            // When not working, or when the source is not a UIElement, the base measure result is
            // used.
            return base.MeasureOverride(availableSize);
        }

        /// <summary>
        /// With a FrameworkElement source, the source's RenderSize replaces finalSize. The viewport
        /// is that size at the origin, and the viewbox is the viewport mapped through the
        /// source-to-ancestor transform. For example, a 100×40 source placed at (50,20) in the
        /// common ancestor gives viewport (0,0,100,40) and viewbox (50,20,100,40).
        /// </summary>
        protected override Size ArrangeOverride(Size finalSize)
        {
            Size size = finalSize;
            if (internalBrush != null)
            {
                FrameworkElement fe = Visual as FrameworkElement;
                if (fe != null)
                {
                    size = fe.RenderSize;
                }
                Rect viewport = new Rect(size);
                Rect viewbox = viewport;

                oldTransformToRoot = GetTransformToAnchestor();
                if (oldTransformToRoot != null)
                {
                    viewbox = oldTransformToRoot.TransformBounds(viewport);
                }

                VisualBrush vb = internalBrush as VisualBrush;
                if (vb != null)
                {
                    vb.Viewport = viewport;
                    vb.Viewbox = viewbox;
                }
            }

            // RenderSize is set directly to the chosen size before the base arrange.
            RenderSize = size;
            return (base.ArrangeOverride(size));
        }

        /// <summary>
        /// Gives the transform from visual to the root of its presentation source, or null when
        /// visual is null, not connected to a source, or when the result is not a Transform.
        /// </summary>
        private static Transform GetTransformToRoot(Visual visual)
        {
            if (visual != null)
            {
                PresentationSource rootVisualSource = PresentationSource.FromVisual(visual);
                if (rootVisualSource != null && rootVisualSource.RootVisual != null)
                {
                    return visual.TransformToVisual(rootVisualSource.RootVisual) as Transform;
                }
            }
            return null;
        }

        /// <summary>
        /// Creates a transform relative to the source of the rendering
        /// </summary>
        /// <remarks>
        /// When Effect property is set, rendertarget partially gets updated and must render itself,
        /// all external visuals only get updated, if they are not in the visualtree from Effect applied
        /// UIElement to the root. In this case the transform to root is polled using TransformToVisual
        /// </remarks>
        /// <returns>The resulting transform</returns>
        private Transform GetTransformToAnchestor()
        {
            // Null when not working, when there is no source, or when the source and this element
            // share no common visual ancestor.
            if (internalBrush != null)
            {
                Visual visual = this.Visual;

                if (visual != null)
                {
                    Visual commonAncestor = visual.FindCommonVisualAncestor(this) as Visual;
                    if (commonAncestor != null)
                    {
                        // The "as" cast yields null when TransformToVisual returns a general
                        // transform that is not a Transform.
                        return visual.TransformToVisual(commonAncestor) as Transform;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Up to three layers are drawn over the same RenderSize rectangle, in this order:
        /// background, the source copy, then foreground. Nothing is drawn when all three are null.
        /// </summary>
        protected override void OnRender(DrawingContext dc)
        {
            Brush background = Background;
            Brush foreground = Foreground;
            if (background != null || foreground != null || internalBrush != null)
            {
                Rect rect = new Rect(this.RenderSize);
                if (background != null)
                {
                    dc.DrawRectangle(background, null, rect);
                }
                if (internalBrush != null)
                {
                    dc.DrawRectangle(internalBrush, null, rect);
                }
                if (foreground != null)
                {
                    dc.DrawRectangle(foreground, null, rect);
                }
            }
        }

        internal static List<SiCRenderTarget> RenderTargets
        {
            get
            {
                if (renderTargets == null)
                {
                    renderTargets = new List<SiCRenderTarget>();
                }
                return renderTargets;
            }
        }

        /// <summary>
        /// Raised with typeof(SiCRenderTarget) as sender and empty args each time the static list
        /// gains or loses a member.
        /// </summary>
        internal static event EventHandler RenderTargetsChanged;

        private static void OnRenderTargetsChanged(EventArgs e)
        {
            if (RenderTargetsChanged != null)
            {
                RenderTargetsChanged(typeof(SiCRenderTarget), EventArgs.Empty);
            }
        }

        #region FrameworkElement API

        /// <summary>
        /// Losing its visual parent releases the brush and source handlers and removes this target
        /// from the list. Gaining a parent rebuilds the brush and adds this target once.
        /// </summary>
        protected override void OnVisualParentChanged(DependencyObject oldParent)
        {
            base.OnVisualParentChanged(oldParent);
            // Checking the field, not the property, avoids creating the list just to remove from
            // it.
            if (renderTargets != null && oldParent != null && this.VisualParent == null)
            {
                Visual visual = this.Visual;
                OnVisualChanged(visual, null);
                if (renderTargets.Remove(this))
                {
                    OnRenderTargetsChanged(EventArgs.Empty);
                }
            }
            else if (this.VisualParent != null && !RenderTargets.Contains(this))
            {
                Visual visual = this.Visual;
                OnVisualChanged(visual, visual);
                renderTargets.Add(this);
                OnRenderTargetsChanged(EventArgs.Empty);
            }
        }

        #endregion FrameworkElement API

        /// <summary>
        /// Null when there is no source, or when the transform to targetVisual is not a Transform.
        /// </summary>
        public Transform TransformFromSourceToVisual(Visual targetVisual)
        {
            Visual visual = this.Visual;
            if (visual != null)
            {
                return visual.TransformToVisual(targetVisual) as Transform;
            }
            return null;
        }

        /// <summary>
        /// Gets a <see cref="SiCRenderTarget"/> by name.
        /// </summary>
        /// <param name="name">Name of the rendertarget.</param>
        /// <returns></returns>
        /// <remarks>
        /// If name starts with the character '#' special names can be used:
        /// <list type="bullet">
        /// <item><term>#first</term>
        ///     <description>Returns the first rendertarget in the visual parent order.</description>
        /// </item>
        /// <item><term>#last</term>
        ///     <description>Returns the last rendertarget in the visual parent order.</description>
        /// </item>
        /// <item><term>#&lt;integer&gt;</term>
        ///     <description>Returns the rendertarget at the specified position in the visual parent order.</description>
        /// </item>
        /// </list>
        /// </remarks>
        internal static SiCRenderTarget GetRenderTargetByName(string name)
        {
            // Null or empty names throw even when no targets exist; with a valid name and no
            // targets the result is null.
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }
            if (name.Length == 0)
            {
                throw new ArgumentException("name is empty", "name");
            }
            if (renderTargets == null || renderTargets.Count == 0)
            {
                return null;
            }
            // A lone "#" or an entry such as "#abc" falls through to the name search below.
            if (name[0] == '#' && name.Length > 1)
            {
                int index;
                switch (name)
                {
                    case "#first":
                        index = 0;
                        return renderTargets[index];

                    case "#last":
                        index = renderTargets.Count - 1;
                        return renderTargets[index];
                }
                bool isNumber = true;
                // Scanning starts after the '#'; for example "#12" is numeric and "#1a" is not.
                for (int i = 1; i < name.Length; i++)
                {
                    if (!char.IsDigit(name, i))
                    {
                        isNumber = false;
                        break;
                    }
                }
                if (isNumber)
                {
                    index = int.Parse(name.Substring(1));
                    // The index has only digits, so it cannot be negative. With three targets,
                    // "#2" returns the third and "#5" returns null.
                    if (index <= renderTargets.Count - 1)
                    {
                        return renderTargets[index];
                    }
                    return null;
                }
            }
            // An exact match on the target's own Name wins first, then a match on its visual
            // parent's Name; within each pass, the earliest entry in the list wins.
            for (int i = 0; i < renderTargets.Count; i++)
            {
                SiCRenderTarget renderTarget = renderTargets[i];
                if (renderTarget.Name == name)
                {
                    return renderTarget;
                }
            }
            for (int i = 0; i < renderTargets.Count; i++)
            {
                SiCRenderTarget renderTarget = renderTargets[i];
                FrameworkElement parent = renderTarget.VisualParent as FrameworkElement;
                if (parent != null && parent.Name == name)
                {
                    return renderTarget;
                }
            }
            return null;
        }

        /// <summary>
        /// Gets a value indicating whether the rendering is currently in progress.
        /// </summary>
        public bool IsWorking
        {
            get { return internalBrush != null; }
        }

        /// <summary>
        /// Gets value indicating whether the rendertarget should render now.
        /// This is based on the properties <see cref="RenderOptions"/> and the property <see cref="UIElement.Clip"/> of the rendertarget.
        /// </summary>
        public bool ShouldWorking
        {
            get
            {
                // Working always needs a source. RenderEver always works, RenderOnlyOnClip works
                // only while Clip is set, and any other option gives false.
                if (Visual == null)
                {
                    return false;
                }
                SiCRenderTargetOptions options = RenderOptions;
                return options == SiCRenderTargetOptions.RenderEver
                    || (options == SiCRenderTargetOptions.RenderOnlyOnClip && this.Clip != null);
            }
        }
    }
}
