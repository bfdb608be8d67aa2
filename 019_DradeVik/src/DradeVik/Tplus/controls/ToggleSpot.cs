/*
 * A small clickable image drawn into the day graphic that switches a long list (references,
 * drivers, vehicles) between its short and its full form. The list drawer calls DisplayAt, which
 * draws the image of the current state and remembers where it went; the form's mouse-down handler
 * asks FindSpotWithin which toggle lies under the click, flips IsOn and stores it in the registry
 * under Name.
 */
using System.Collections.Generic;
using System.Drawing;
using Dradevik.Tplus.Printing;

namespace DradeVik.Tplus.controls
{
	public class ToggleSpot
	{
		private readonly Image _imageOn;
		private readonly Image _imageOff;
		/// <summary>
		/// Where the image was drawn last; empty until the first DisplayAt, so a toggle whose list
		/// was never drawn cannot be hit.
		/// </summary>
		private Rectangle _bounds = Rectangle.Empty;

		/// <param name="imageOn">Shown while IsOn is true (the list is shown in full).</param>
		/// <param name="imageOff">Shown while IsOn is false (the list is cut short).</param>
		public ToggleSpot(Image imageOn, Image imageOff)
		{
			_imageOn = imageOn;
			_imageOff = imageOff;
		}

		/// <summary>
		/// Registry value name the state is kept under.
		/// </summary>
		public string Name { get; set; }

		public bool IsOn { get; set; }

		public Rectangle Bounds
		{
			get { return _bounds; }
		}

		/// <summary>
		/// Draws the image of the current state with its top left corner at location and keeps
		/// its rectangle for the hit test.
		/// </summary>
		public void DisplayAt(PGraphics graphics, Point location)
		{
			Image image = IsOn ? _imageOn : _imageOff;
			if (image == null)
			{
				_bounds = Rectangle.Empty;
				return;
			}
			graphics.DrawImage(image, location.X, location.Y);
			_bounds = new Rectangle(location, image.Size);
		}

		/// <summary>
		/// The first toggle whose last drawn image contains point, or null (also for no list).
		/// </summary>
		public static ToggleSpot FindSpotWithin(Point point, List<ToggleSpot> spots)
		{
			if (spots == null)
				return null;
			foreach (ToggleSpot spot in spots)
			{
				if (spot != null && spot._bounds.Contains(point))
					return spot;
			}
			return null;
		}
	}
}
