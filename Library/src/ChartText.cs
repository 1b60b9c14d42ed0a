/*
 * Keeps one line of text with its anchor point, alignment and font, and stores them as attributes
 * of a Text element. MarkupOut and MarkupIn mirror each other: attributes missing on reading keep
 * the constructor's defaults, and the text itself travels as the element's text content. Render
 * scales the font to the rect height, measures the text, shifts the anchor by the alignment, then
 * draws the shadow and the text.
 */
using System;
using System.Drawing;

namespace Library
{
	using System.Xml;

	#region Class ChartText

	/// <summary>
	/// One line of text placed at a relative point: labels, titles and legends.
	/// </summary>
	public class ChartText : ChartItem
	{
		#region Public Constructor

		public
		ChartText()
		{
			Text = string.Empty;
			ThePoint = PointF.Empty;
			XAlign = ChartXAlign.Left;
			YAlign = ChartYAlign.Top;
			FName = "Microsoft Sans Serif";
			FStyle = FontStyle.Regular;
			// The default box is 5% of the rect height, so a 400-pixel-high rect gives a 20-pixel
			// box.
			FSize = 0.05f;
		}

		#endregion

		#region Public Accessors

		static
		public string
		Name
		{
			get { return ("Text"); }
		}

		#endregion

		#region Public Fields

		public string Text;
		public PointF ThePoint;
		public ChartXAlign XAlign;
		public ChartYAlign YAlign;
		public string FName;
		public FontStyle FStyle;
		/// <summary>
		/// Height of the font box as a fraction of the rect height.
		/// </summary>
		public float FSize;

		#endregion

		#region Public Methods

		public override XmlElement
		MakeElement(XmlElement e_root)
		{
			XmlElement element = e_root.OwnerDocument.CreateElement(Name);

			e_root.AppendChild(element);

			return (element);
		}

		public override void
		MarkupOut(XmlElement e)
		{
			base.MarkupOut(e);
			{
				e.SetAttribute("Point", MyDrawing.ToString(ThePoint));

				// As in ChartImage, alignments are written only when they are not Left and Top.
				if (XAlign != ChartXAlign.Left) e.SetAttribute("XAlign", MyConvert.ToString((int)XAlign));
				if (YAlign != ChartYAlign.Top) e.SetAttribute("YAlign", MyConvert.ToString((int)YAlign));

				e.SetAttribute("FName", FName);
				e.SetAttribute("FStyle", MyConvert.ToString((int)FStyle));
				e.SetAttribute("FSize", MyConvert.ToString(FSize));
			}
			// MarkupIn reads this back through InnerText.
			e.AppendChild(e.OwnerDocument.CreateTextNode(Text));
		}

		public override void
		MarkupIn(XmlElement e)
		{
			base.MarkupIn(e);
			{
				// Each attribute is read only if present, so an element that omits an alignment
				// keeps the current value, Left or Top on a new item.
				if (e.HasAttribute("Point")) ThePoint = MyDrawing.ToPointF(e.GetAttribute("Point"));
				if (e.HasAttribute("XAlign")) XAlign = (ChartXAlign)MyConvert.ToInt32(e.GetAttribute("XAlign"));
				if (e.HasAttribute("YAlign")) YAlign = (ChartYAlign)MyConvert.ToInt32(e.GetAttribute("YAlign"));
				if (e.HasAttribute("FName")) FName = e.GetAttribute("FName");
				if (e.HasAttribute("FStyle")) FStyle = (FontStyle)MyConvert.ToInt32(e.GetAttribute("FStyle"));
				if (e.HasAttribute("FSize")) FSize = MyConvert.ToSingle(e.GetAttribute("FSize"));
			}
			Text = e.InnerText;
		}

		public override void
		Render
		(Color DefaultColor, Graphics MyGraphics, RectangleF MyRect)
		{
			// A Text that is empty, or an FSize of zero or less, draws nothing.
			float size = FSize * MyRect.Height;
			if (Text.Length > 0 && size > 0)
			{
				// The font's line height fills the font box, FSize of the rect height. A font
				// that is not installed falls back to the system's default.
				using (Font font = new Font(FName, size / 1.15f, FStyle, GraphicsUnit.Pixel))
				{
					// The width is measured with the same format used for drawing, so the
					// alignment offsets match what is drawn.
					SizeF box = MyGraphics.MeasureString(Text, font, PointF.Empty, StringFormat.GenericTypographic);
					PointF p = ToPixel(ThePoint, MyRect);

					switch (XAlign)
					{
						case ChartXAlign.Center: p.X -= box.Width / 2; break;
						case ChartXAlign.Right: p.X -= box.Width; break;
					}
					// The vertical shift uses the font box height, not the measured height: with a
					// box of 20 pixels, Center moves the point up by 10.
					switch (YAlign)
					{
						case ChartYAlign.Center: p.Y -= size / 2; break;
						case ChartYAlign.Bottom: p.Y -= size; break;
					}

					// The shadow is drawn first so the text covers it.
					if (Shadow)
					{
						float blur = GetShadowOffset(MyRect);
						using (Brush brush = new SolidBrush(GetShadowColor()))
						{
							MyGraphics.DrawString(Text, font, brush, new PointF(p.X + blur, p.Y + blur), StringFormat.GenericTypographic);
						}
					}

					using (Brush brush = new SolidBrush(GetColor(DefaultColor)))
					{
						MyGraphics.DrawString(Text, font, brush, p, StringFormat.GenericTypographic);
					}
				}
			}
		}

		#endregion
	}

	#endregion
}
