/*
 * Chooses the theme resource dictionary from command-line arguments. SelectColorScheme stores the
 * choice in the static CurrentColorScheme, and ProvideValue, used as a XAML markup extension,
 * turns it into a pack URI. SelectColorScheme has to run before any XAML that uses this extension
 * loads; otherwise the field still holds None and the default theme is used.
 */
#region Usings
using System;
using System.Text.RegularExpressions;
using System.Windows.Markup;
#endregion

namespace FenraNo
{
	public class SiCControlsColorSchemeSelector : MarkupExtension
	{
		public enum EColorSchemes
		{
			None,
			Default,
			Dark
		}

		public SiCControlsColorSchemeSelector()
		{
		}

		private const String _darkTheme = "pack://application:,,,/FenraNo;component/Themes/Dark/SiRDarkBaseResources.xaml";
		private const String _defaultTheme = "pack://application:,,,/FenraNo;component/Themes/Default/SiRDefaultBaseResources.xaml";
		private const string _commandLinePattern = @"^[-/](?<argname>\w+)[:=]\x22?(?<argvalue>.+)\x22?";

		private const string _colorSchemeCmdLineArg = "colorscheme";
		private const string _darkColorSchemeCmdLineArg = "dark";
		private const string _defaultColorSchemeCmdLineArg = "default";

		public static EColorSchemes CurrentColorScheme;

		public static void SelectColorScheme(String[] args, EColorSchemes defaultScheme)
		{
			CurrentColorScheme = defaultScheme;

			// Arguments are checked in order, so a later recognised value such as
			// "/colorscheme=dark" overrides an earlier one. Unrecognised values keep the current
			// scheme.
			foreach (var cmdLineArg in args) {

				var match = Regex.Match(cmdLineArg, _commandLinePattern);
				if (match.Groups.Count > 2
					&& _colorSchemeCmdLineArg.Equals(match.Groups[1].Value, StringComparison.OrdinalIgnoreCase))
					CurrentColorScheme = match.Groups[2].Value.ToLower() switch {
						_darkColorSchemeCmdLineArg => EColorSchemes.Dark,
						_defaultColorSchemeCmdLineArg => EColorSchemes.Default,
						_ => CurrentColorScheme,
					};
			}
		}

		public override Object ProvideValue(IServiceProvider serviceProvider)
		{
			return CurrentColorScheme switch {
				EColorSchemes.Dark => new Uri(_darkTheme),
				_ => new Uri(_defaultTheme),
			};
		}
	}
}
