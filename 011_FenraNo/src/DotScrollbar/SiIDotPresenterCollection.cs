/*
 * Dot presenter item contract: load and unload events, a dot color from a small palette with
 * Unkown at zero, and a visibility.
 */
using System.Windows;

namespace FenraNo.DotScrollbar
{
	public enum SiEDotPresenterItemColor
	{
		Unkown = 0,
		Green,
		Yellow,
		Red,
		Blue,
		Gray,
		White,
		Black
	}

	public interface SiIDotPresenterItem
	{
		event RoutedEventHandler Loaded;
		event RoutedEventHandler Unloaded;

		SiEDotPresenterItemColor DotColor { get; }
		Visibility Visibility { get; }
	}
}
