namespace FenraNo.Markup
{
    /// <summary>
    /// Defines a context, that could provide an object by its ID
    /// </summary>
    public interface SiIResourceSelectorContext
    {
        /// <summary>
        /// Searches for an object with the specified ID
        /// </summary>
        /// <param name="resourceId">An ID of the object to find</param>
        /// <returns></returns>
        object TryFindResource(object resourceId);
    }
}
