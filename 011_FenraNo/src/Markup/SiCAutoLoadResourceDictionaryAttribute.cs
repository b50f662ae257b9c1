/*
 * Assembly-level attribute, which may be applied several times, naming a resource dictionary
 * location. The string form accepts relative or absolute URIs, and both constructors reject null.
 */
using System;
using System.Windows;

namespace FenraNo.Markup
{
   /// <summary>
   /// Provides default controls as resource and theme.
   /// </summary>
   [AttributeUsage(AttributeTargets.Assembly, Inherited = false, AllowMultiple = true)]
   public class SiCAutoLoadResourceDictionaryAttribute : Attribute
   {
      public SiCAutoLoadResourceDictionaryAttribute(Uri resourceUri)
      {
         if (resourceUri == null)
         {
            throw new ArgumentNullException("resourceUri");
         }
         Source = resourceUri;
      }
      public SiCAutoLoadResourceDictionaryAttribute(string resourceUri)
      {
         if (resourceUri == null)
         {
            throw new ArgumentNullException("resourceUri");
         }
         // A malformed string makes the Uri constructor throw UriFormatException.
         Source = new Uri(resourceUri, UriKind.RelativeOrAbsolute);
      }
      public Uri Source
      {
         get;
         private set;
      }
   }
}
