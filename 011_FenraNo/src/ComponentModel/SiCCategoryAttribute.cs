/*
 * Category attributes whose text comes from SiCInternalResourceManager.GetString for a given key;
 * the two subclasses pass "Appearance" and "Layout" as that key.
 */
using System.ComponentModel;

namespace FenraNo.ComponentModel
{
    public class SiCCategoryAttribute : CategoryAttribute
    {
        /// <summary>
        /// Leaves CategoryAttribute's default category in place.
        /// </summary>
        public SiCCategoryAttribute() { }

        public SiCCategoryAttribute(string category) : base(SiCInternalResourceManager.GetString(category)) { }
    }

    public class SiCAppearanceCategoryAttribute : SiCCategoryAttribute
    {
        public SiCAppearanceCategoryAttribute() : base("Appearance") { }
    }

    public class SiCLayoutCategoryAttribute : SiCCategoryAttribute
    {
        public SiCLayoutCategoryAttribute() : base("Layout") { }
    }
}
