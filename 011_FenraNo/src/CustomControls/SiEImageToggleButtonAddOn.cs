/*
 * Eleven add-on indicators for image toggle buttons, with None at zero.
 */
using System;

namespace FenraNo.CustomControls
{
	public enum SiEImageToggleButtonAddOn
	{
		None,
		Error,
		Question,
		Exclamation,
		Information,
		Count,
		Progress,
		ErrorProgress,
		OK,
		Downloading,
		Working
	}
}
