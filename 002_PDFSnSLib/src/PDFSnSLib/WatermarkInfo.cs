/*
 * Holds the settings for one watermark: text with a font and color, or an image given as an object
 * or a path, plus bounds, opacity, an under flag and a page range. Every property is a plain field
 * accessor with no validation, so the code that reads it must interpret these values.
 */
using System.Drawing;

namespace PDFSnSLib
{
	public class WatermarkInfo
	{
		private string text;

		private RectangleF watermarkBounds;

		private RectangleF containerBounds;

		private Font font;

		private Color textColor;

		/// <summary>
		/// Nothing ties this flag to Image or ImagePath, and setting either one leaves IsImage
		/// unchanged.
		/// </summary>
		private bool isImage;

		private Image image;

		private string imagePath;

		private bool under;

		/// <summary>
		/// Starts at 0 on a new instance because nothing here assigns a default.
		/// </summary>
		private float opacity;

		/// <summary>
		/// Both page numbers start at 0 and are never checked against each other or against a page
		/// count.
		/// </summary>
		private int fromPage;

		private int toPage;

		public RectangleF WatermarkBounds
		{
			get
			{
				return watermarkBounds;
			}
			set
			{
				watermarkBounds = value;
			}
		}

		public RectangleF ContainerBounds
		{
			get
			{
				return containerBounds;
			}
			set
			{
				containerBounds = value;
			}
		}

		public string ImagePath
		{
			get
			{
				return imagePath;
			}
			set
			{
				imagePath = value;
			}
		}

		public bool Under
		{
			get
			{
				return under;
			}
			set
			{
				under = value;
			}
		}

		public bool IsImage
		{
			get
			{
				return isImage;
			}
			set
			{
				isImage = value;
			}
		}

		public Color TextColor
		{
			get
			{
				return textColor;
			}
			set
			{
				textColor = value;
			}
		}

		public int ToPage
		{
			get
			{
				return toPage;
			}
			set
			{
				toPage = value;
			}
		}

		public int FromPage
		{
			get
			{
				return fromPage;
			}
			set
			{
				fromPage = value;
			}
		}

		public Font Font
		{
			get
			{
				return font;
			}
			set
			{
				font = value;
			}
		}

		public string Text
		{
			get
			{
				return text;
			}
			set
			{
				text = value;
			}
		}

		public Image Image
		{
			get
			{
				return image;
			}
			set
			{
				image = value;
			}
		}

		public float Opacity
		{
			get
			{
				return opacity;
			}
			set
			{
				opacity = value;
			}
		}
	}
}
