/*
 * Master-detail item combining selection and item-object state with header and description text,
 * banner visibility, checked and enabled flags, descriptions, alignment and geometries, plus a
 * component resource key for its style.
 */
using System.Windows;
using System.Windows.Media;
using FenraNo.Base;
using FenraNo.Data;
using FenraNo.Collections;
using System.ComponentModel;

namespace FenraNo.CustomControls
{
	public interface SiIMasterDetailControlItem : SiISelectable, SiIItemObject
	{
		string Header { get; }
		string Description { get; }

		bool IsBannerVisible { get; }
		bool IsBannerChecked { get; }
		bool IsBannerEnabled { get; }
		string BannerDescription { get; }
		string BannerCheckedDescription { get; }
		VerticalAlignment BannerVerticalAlignment { get; }
		Geometry BannerGeometry { get; }
		Geometry BannerCheckedGeometry { get; }
		Geometry BannerFlagGeometry { get; }

		ComponentResourceKey StyleResourceKey { get; }
	}
}
