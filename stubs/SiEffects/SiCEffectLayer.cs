// Stand-in for the effect layers of the outside effects library (SiEffects.Behavior). The real layers render a
// blurred image of their source elements; this stand-in keeps the sources and the refresh request and draws
// nothing, so the code that feeds it runs.
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace SiEffects.Behavior
{
    /// <summary>One element whose look an effect layer shows.</summary>
    public class SiCEffectSource
    {
        public SiCEffectSource(FrameworkElement sourceFrameworkElement, double opacity, object tag, Visibility visibility)
        {
            SourceFrameworkElement = sourceFrameworkElement;
            Opacity = opacity;
            Tag = tag;
            Visibility = visibility;
        }

        public FrameworkElement SourceFrameworkElement { get; }

        public double Opacity { get; }

        public object Tag { get; }

        public Visibility Visibility { get; }
    }

    /// <summary>An element that shows the effect of its sources.</summary>
    public class SiCEffectLayer : Control
    {
        public static readonly DependencyProperty SourcesProperty = DependencyProperty.Register(
            "Sources", typeof(ObservableCollection<SiCEffectSource>), typeof(SiCEffectLayer), new FrameworkPropertyMetadata(null));

        /// <summary>Set to true to have the layer redraw; the layer sets it back to false once done.</summary>
        public static readonly DependencyProperty ForceRefreshProperty = DependencyProperty.Register(
            "ForceRefresh", typeof(bool), typeof(SiCEffectLayer), new FrameworkPropertyMetadata(false, OnForceRefreshChanged));

        public ObservableCollection<SiCEffectSource> Sources
        {
            get { return (ObservableCollection<SiCEffectSource>)GetValue(SourcesProperty); }
            set { SetValue(SourcesProperty, value); }
        }

        public bool ForceRefresh
        {
            get { return (bool)GetValue(ForceRefreshProperty); }
            set { SetValue(ForceRefreshProperty, value); }
        }

        private static void OnForceRefreshChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue)
            {
                var layer = (SiCEffectLayer)d;
                layer.InvalidateVisual();
                layer.SetCurrentValue(ForceRefreshProperty, false);
            }
        }
    }

    /// <summary>Tags an element as the source of the effect layers that name the same id.</summary>
    public static class SiCEffectLayerManager
    {
        public static readonly DependencyProperty EffectLayerSourceIDProperty = DependencyProperty.RegisterAttached(
            "EffectLayerSourceID", typeof(object), typeof(SiCEffectLayerManager), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));

        public static object GetEffectLayerSourceID(DependencyObject obj)
        {
            return obj.GetValue(EffectLayerSourceIDProperty);
        }

        public static void SetEffectLayerSourceID(DependencyObject obj, object value)
        {
            obj.SetValue(EffectLayerSourceIDProperty, value);
        }
    }

    /// <summary>An effect layer whose sources are the elements tagged with the id set in EffectSources.</summary>
    public class SiCManagedEffectLayerPresenter : SiCEffectLayer
    {
        public static readonly DependencyProperty EffectSourcesProperty = DependencyProperty.RegisterAttached(
            "EffectSources", typeof(object), typeof(SiCManagedEffectLayerPresenter), new FrameworkPropertyMetadata(null));

        public static object GetEffectSources(DependencyObject obj)
        {
            return obj.GetValue(EffectSourcesProperty);
        }

        public static void SetEffectSources(DependencyObject obj, object value)
        {
            obj.SetValue(EffectSourcesProperty, value);
        }
    }

    /// <summary>The managed effect layer with the crystal blur.</summary>
    public class SiCManagedEffectLayerPresenterCrystalBlurEffect : SiCManagedEffectLayerPresenter
    {
        /// <summary>
        /// Whether the crystal blur can be shown. This stand-in renders no blur, so it starts as false; null means
        /// not known.
        /// </summary>
        public static bool? IsCrystalBlurEffectEnabled { get; set; } = false;
    }
}
