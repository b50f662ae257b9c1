using System;

namespace FenraNo.Markup
{
    /// <summary>
    /// Allows the SiCPropertyGridItemChooser to check if TransformBindings
    /// are defined on a specific BindingSourceVisualInfo object to prevent
    /// unnecessary (time consuming) searching.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class |
        AttributeTargets.Struct | AttributeTargets.Interface,
        AllowMultiple = false, Inherited = true)]
    public sealed class SiCTranformBindingSourceVisualAttribute : Attribute
    {
        public SiETranformBindingSourceVisual TranformBindingSourceVisual { get; private set; }

        public SiCTranformBindingSourceVisualAttribute(SiETranformBindingSourceVisual value)
        {
            this.TranformBindingSourceVisual = value;
        }
    }
}
