/*
 * Markup extension that provides a Regex built from Pattern and Options, creating it on first use
 * and reusing it until either setting changes.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Markup;

namespace FenraNo.Markup {

   [ContentProperty("Pattern")]
   public class SiCRegexSource : MarkupExtension {

      public SiCRegexSource() {
      }

      public SiCRegexSource(string pattern) {
         Pattern = pattern;
      }

      private Regex _regex;
      private RegexOptions _options;
      private string _pattern;

      [ConstructorArgument("pattern")]
      public string Pattern {
         get {
            return _pattern;
         }
         set {
            if (_pattern != value) {
               // Drops the cached Regex so the next ProvideValue rebuilds it with the new pattern.
               _regex = null;
               _pattern = value;
            }
         }
      }

      public RegexOptions Options {
         get {
            return _options;
         }
         set {
            if (_options != value) {
               _regex = null;
               _options = value;
            }
         }
      }

      public override object ProvideValue(IServiceProvider serviceProvider) {
         if (_regex == null) {
            // A null Pattern makes the Regex constructor throw ArgumentNullException.
            _regex = new Regex(Pattern, Options);
         }
         return _regex;
      }

   }

}
