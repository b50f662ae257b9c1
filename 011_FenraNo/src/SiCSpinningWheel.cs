/*
 * Control that plays an image sequence. When its template is applied, it finds the
 * PART_SceneControl part and loads each URI in FrameUris as a BitmapImage. The resulting list goes
 * to that control as SiCSceneFrames. Bitmaps are cached in a static dictionary keyed by URI and
 * shared by all instances under a lock. Frames load only in OnApplyTemplate, so setting FrameUris
 * later has no effect until the template is applied again.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using FenraNo.Animation;
namespace FenraNo
{
	public class SiCSpinningWheel : Control
	{
		private static Dictionary<System.Uri, BitmapImage> _cachedImages = new Dictionary<System.Uri, BitmapImage>();
		private static object _cachedImagesLock = new object();

		public static readonly DependencyProperty isBigProperty = DependencyProperty.Register("isBig", typeof (bool), typeof (SiCSpinningWheel), new PropertyMetadata(false));


		public bool isBig
		{
			get { return (bool) GetValue(isBigProperty); }
			set { SetValue(isBigProperty, value); }
		}

		public static readonly DependencyProperty FrameUrisProperty =
			DependencyProperty.Register("FrameUris", typeof (List<System.Uri>), typeof (SiCSpinningWheel), new FrameworkPropertyMetadata(null));

		[Description("Legt die URIs der Bilder fest, die vom SpinningWheel angezeigt werden sollen.")]
		[Browsable(true)]
		[Category("Evvovik")]
		public List<System.Uri> FrameUris
		{
			get { return (List<System.Uri>) GetValue(FrameUrisProperty); }
			set { SetValue(FrameUrisProperty, value); }
		}


		static SiCSpinningWheel()
		{
			// Points the default style key at this type, so the theme style for SiCSpinningWheel
			// supplies the template that must contain PART_SceneControl.
			DefaultStyleKeyProperty.OverrideMetadata(typeof (SiCSpinningWheel), new FrameworkPropertyMetadata(typeof (SiCSpinningWheel)));
		}

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			// If the part is missing or has another type, nothing is loaded.
			var pSceneControl = Template.FindName("PART_SceneControl", this) as SiCSceneControl;
			if (pSceneControl != null)
			{
				var pImageList = new List<BitmapImage>();
				// With FrameUris null, an empty frame list is still assigned to the scene control.
				if (FrameUris != null)
				{
					foreach (var pUri in FrameUris)
					{
						BitmapImage pBitmap;
						lock (_cachedImagesLock)
						{
							// The whole lookup-or-create step stays inside the lock, so two
							// instances asking for the same URI create one bitmap and the Add
							// cannot hit a duplicate key.
							if (!_cachedImages.TryGetValue(pUri, out pBitmap))
							{
								pBitmap = new BitmapImage(pUri);
								// Freezing makes the shared bitmap read-only and usable from any
								// thread.
								pBitmap.Freeze();
								_cachedImages.Add(pUri, pBitmap);
							}
						}
						pImageList.Add(pBitmap);
					}
				}
				var pSceneFrames = new SiCSceneFrames {Frames = pImageList};
				pSceneControl.SiCSceneImages = pSceneFrames;
			}
		}
	}

	public class UriList : List<System.Uri>
	{
		public UriList()
		{
		}
	}
}
