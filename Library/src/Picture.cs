using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Library
{
	#region Class Picture

	/// <summary>
	/// Bitmaps as Base64 text for markup.
	/// </summary>
	public class Picture
	{
		static
		public string
		ToBase64(Bitmap the_image, ImageFormat the_format)
		{
			using (MemoryStream stream = new MemoryStream())
			{
				the_image.Save(stream, the_format);

				return (Convert.ToBase64String(stream.ToArray()));
			}
		}

		/// <summary>
		/// The bitmap is copied out of its stream, so the caller owns it alone.
		/// </summary>
		static
		public Bitmap
		FromBase64(string the_text)
		{
			using (MemoryStream stream = new MemoryStream(Convert.FromBase64String(the_text)))
			using (Bitmap image = new Bitmap(stream))
			{
				return (new Bitmap(image));
			}
		}
	}

	#endregion
}
