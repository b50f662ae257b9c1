/*
 * Resource dictionary that loads a language-specific variant of its Source for the current UI
 * culture. From the given URI it builds a pattern with a culture placeholder and tries the full
 * culture name, then the two-letter language, and finally the plain URI. During XAML
 * initialization loading waits until EndInit, so Source and Delimiter can be set in either order.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Windows;

namespace FenraNo.Markup {
   public class SiCLangResourceDictionary : ResourceDictionary, ISupportInitialize {


      private Uri _source;
      private string _delimiter = ".";
      private bool _inInit;

      /// <summary>
      /// Hides the base Source; the base property receives whichever localized URI loads
      /// successfully.
      /// </summary>
      public new Uri Source {
         get {
            return _source;
         }
         set {
            if (_source != value) {
               _source = value;
               LoadResources(value, _delimiter);
            }
         }
      }

      [DefaultValue(".")]
      public string Delimiter {
         get {
            return _delimiter;
         }
         set {
            if (_delimiter != value) {
               _delimiter = value;
               LoadResources(_source, value);
            }
         }
      }

      private void LoadResources(Uri uri, string delimiter) {
         if (_inInit)
            return; 
         if (uri == null) {
            Clear();
         } else {
            string szunified = uri.ToString();
            // Example: "Res/Strings.xaml" under de-DE becomes "Res/de-DE/Strings.xaml" with
            // Delimiter "/", and "Res/Strings.de-DE.xaml" with the default ".".
            if (_delimiter == "/") {
               szunified = Path.GetDirectoryName(szunified) + "/{0}/" + Path.GetFileName(szunified);
            } else {
               szunified = szunified.Substring(0, szunified.Length - Path.GetFileName(szunified).Length) + Path.GetFileNameWithoutExtension(szunified) + delimiter + "{0}" + Path.GetExtension(szunified);
            }
            CultureInfo ci = CultureInfo.CurrentUICulture;
            UriKind uriKind = uri.IsAbsoluteUri ? UriKind.Absolute : UriKind.Relative;
            // Any exception while loading a candidate is swallowed and the next candidate is
            // tried.
            try {
               base.Source = new Uri(string.Format(szunified, ci.Name), uriKind);
               return;
            } catch {
            }
            // Only a longer name such as "de-DE" falls back to "de"; a neutral "de" was already
            // tried above.
            if (ci.Name.Length > 2) {
               try {
                  base.Source = new Uri(string.Format(szunified, ci.TwoLetterISOLanguageName), uriKind);
                  return;
               } catch {
               }
            }
            // Last resort: the unlocalized URI, whose failures are not caught.
            base.Source = uri;
         }
      }

      #region ISupportInitialize Members

      void ISupportInitialize.BeginInit() {
         _inInit = true;
         this.BeginInit();
      }

      void ISupportInitialize.EndInit() {
         try {
            _inInit = false;
            // The flag is cleared before loading so LoadResources does not return early; the base
            // EndInit runs even if loading throws.
            this.LoadResources(_source, _delimiter);
         } finally {
            this.EndInit();
         }
      }

      #endregion
   }



}
