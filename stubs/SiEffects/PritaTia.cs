// Stand-in for the outside effects library under its other name, PritaTia (namespaces PritaTia.Behavior and
// PritaTia.Enumerations). It is the same library as SiEffects: these names lead to the SiEffects.Behavior members.
namespace PritaTia.Behavior
{
    using System.Windows;

    public static class SiCEffectLayerManager
    {
        public static readonly DependencyProperty EffectLayerSourceIDProperty = SiEffects.Behavior.SiCEffectLayerManager.EffectLayerSourceIDProperty;
    }

    public static class SiCManagedEffectLayerPresenter
    {
        public static readonly DependencyProperty EffectSourcesProperty = SiEffects.Behavior.SiCManagedEffectLayerPresenter.EffectSourcesProperty;
    }

    public static class SiCManagedEffectLayerPresenterCrystalBlurEffect
    {
        public static bool? IsCrystalBlurEffectEnabled
        {
            get { return SiEffects.Behavior.SiCManagedEffectLayerPresenterCrystalBlurEffect.IsCrystalBlurEffectEnabled; }
        }
    }
}

namespace PritaTia.Enumerations
{
    // FenraNo imports this namespace and uses none of its types, so it holds only this placeholder.
    internal static class NamespacePlaceholder
    {
    }
}
