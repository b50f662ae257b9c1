using FenraNo.AttachedProperties;
using System.ComponentModel;

namespace FenraNo.Position
{
    /// <summary>
    /// Position key defines the part a component object is actually referring to. Although most of the components 
    /// doesn't require a key, the key can be applied e.g. for a collection-based component.
    /// </summary>
    [TypeConverter(typeof(SiCPositionKeyConverter))]
    public interface SiIPositionKey
    {
        /// <summary>
        /// Gets a value indicating whether the current key object matches the other object
        /// </summary>
        /// <param name="patternKey">Object to match the current key with</param>
        /// <param name="compareExact">
        /// Defines whether comparison is performed in the exact or free (similar) mode. 
        /// For SiCName for example the exact match is performed when the names a completely identical 
        /// while free match succeeds when only type and index components math. 
        /// </param>
        /// <returns>true if the current key matches the other object; otherwise, false.</returns>
        bool IsMatchTo(object patternKey, bool compareExact);
    }
}
