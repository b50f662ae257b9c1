/*
 * Looks up a resource by key through a SiCResourceSelectorContext and falls back to Fallback when
 * the lookup yields null or no context can be created. If a Converter is set and there is a value,
 * it converts that value to the target property's type. The converter receives a service provider
 * wrapper that answers requests for SiIResourceSelectorContext with the same context and forwards
 * every other request.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace FenraNo.Markup
{
    public class SiCTryStaticResourceExtension : MarkupExtension
    {
        public SiCTryStaticResourceExtension()
        {}

        public SiCTryStaticResourceExtension(object resourceKey)
        { ResourceKey = resourceKey;}

        /// <summary>
        /// Gets or sets TryStaticResourceExtension fallback value.
        /// </summary>
        public object Fallback { get; set; }

        public IValueConverter Converter { get; set; }

        /// <summary>
        /// Gets or sets TryStaticResourceExtension ResourceKey.
        /// </summary>
        [ConstructorArgument("resourceKey")]
        public object ResourceKey { get; set; }
  
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            IProvideValueTarget pvt = SiCMarkupHelper.GetProvideValueTarget(serviceProvider, this, false);
            // Without a provide-value target, the extension returns itself and leaves the lookup
            // undone.
            if (pvt == null)
            {
                return this;
            }

            SiCResourceSelectorContext context;
            object value = null;

            if (SiCResourceSelectorContext.CreateResourceSelectorContext(serviceProvider, out context, this.GetType()))
            {
                value = context.TryFindResource(ResourceKey);
            }

            // A key that is not found and a resource whose value is null both end up here, so the
            // two cases can't be told apart.
            if (value == null)
            {
                value = Fallback;
            }

            // When the value is null, the converter is skipped, so a null Fallback is returned
            // without conversion.
            if(value != null && this.Converter != null)
            {
                Type targetType = SiCMarkupHelper.GetPropertyTypeOf(pvt.TargetProperty);
                // The wrapper is passed in the converter-parameter slot, and conversion always
                // uses the invariant culture.
                return Converter.Convert(value, targetType, new ServiceProvider(serviceProvider, context), System.Globalization.CultureInfo.InvariantCulture);
            }

            return value;
        }

        class ServiceProvider : IServiceProvider
        {
            SiCResourceSelectorContext _context;
            IServiceProvider _serviceProvider;

            public ServiceProvider(IServiceProvider serviceProvider, SiCResourceSelectorContext context)
            {
                _serviceProvider = serviceProvider;
                _context = context;
            }

            public object GetService(Type serviceType)
            {
                // Only an exact match on the interface type returns the context; subtypes and
                // other services go to the wrapped provider.
                if(serviceType == typeof(SiIResourceSelectorContext))
                { return _context; }

                return _serviceProvider.GetService(serviceType);
            }
        }
    }
}
