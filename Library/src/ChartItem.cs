using System;
using System.Drawing;

namespace Library
{
	using System.Xml;

	#region Class ChartItem

	/// <summary>
	/// Base of every chart item. Coordinates are relative, 0 to 1 across and down the rectangle
	/// the item is rendered into.
	/// </summary>
	public abstract class ChartItem
	{
		#region Protected Constructor

		protected
		ChartItem()
		{
			TheColor = Color.Empty;
			Alpha = 1.0f;
			Gamma = 1.0f;
			Shadow = false;
		}

		#endregion

		#region Public Fields

		/// <summary>
		/// Color.Empty draws in the DefaultColor given to Render.
		/// </summary>
		public Color TheColor;
		public float Alpha;
		public float Gamma;
		public bool Shadow;

		#endregion

		#region Public Methods

		/// <summary>
		/// Appends the item's own element, named as ChartList reads it back, to e_root.
		/// </summary>
		public abstract XmlElement
		MakeElement(XmlElement e_root);

		public virtual void
		MarkupOut(XmlElement e)
		{
			// Only values that differ from the constructor defaults are written.
			if (!TheColor.IsEmpty) e.SetAttribute("Color", MyConvert.ToString(TheColor.ToArgb()));
			if (Alpha != 1.0f) e.SetAttribute("Alpha", MyConvert.ToString(Alpha));
			if (Gamma != 1.0f) e.SetAttribute("Gamma", MyConvert.ToString(Gamma));
			if (Shadow) e.SetAttribute("Shadow", MyConvert.ToString(Shadow));
		}

		public virtual void
		MarkupIn(XmlElement e)
		{
			if (e.HasAttribute("Color")) TheColor = Color.FromArgb(MyConvert.ToInt32(e.GetAttribute("Color")));
			if (e.HasAttribute("Alpha")) Alpha = MyConvert.ToSingle(e.GetAttribute("Alpha"));
			if (e.HasAttribute("Gamma")) Gamma = MyConvert.ToSingle(e.GetAttribute("Gamma"));
			if (e.HasAttribute("Shadow")) Shadow = MyConvert.ToBoolean(e.GetAttribute("Shadow"));
		}

		public virtual void
		Render
		(Color DefaultColor, Graphics MyGraphics, RectangleF MyRect)
		{
		}

		public virtual void
		Free()
		{
		}

		#endregion

		#region Protected Methods

		/// <summary>
		/// The shadow is black at a quarter of the item's alpha.
		/// </summary>
		protected Color
		GetShadowColor()
		{
			return (Color.FromArgb((int)(64 * Alpha), 0, 0, 0));
		}

		/// <summary>
		/// TheColor, or DefaultColor when empty, with Alpha scaling its alpha and Gamma applied to
		/// each channel as ImageAttributes.SetGamma does for ChartImage: 128 with Gamma 2 gives 64.
		/// </summary>
		protected Color
		GetColor(Color DefaultColor)
		{
			Color c = TheColor.IsEmpty ? DefaultColor : TheColor;

			return (Color.FromArgb((int)(c.A * Alpha), Channel(c.R), Channel(c.G), Channel(c.B)));
		}

		/// <summary>
		/// The offset of a shadow: 1.25% of the rect height, at least one pixel, as ChartImage.
		/// </summary>
		protected float
		GetShadowOffset(RectangleF MyRect)
		{
			return (Math.Max(1, MyRect.Height * 0.0125f));
		}

		/// <summary>
		/// Maps a relative point onto MyRect.
		/// </summary>
		protected PointF
		ToPixel(PointF the_point, RectangleF MyRect)
		{
			return (new PointF(MyRect.X + the_point.X * MyRect.Width, MyRect.Y + the_point.Y * MyRect.Height));
		}

		#endregion

		#region Private Methods

		private int
		Channel(byte value)
		{
			return ((int)Math.Round(255 * Math.Pow(value / 255.0, Gamma)));
		}

		#endregion
	}

	#endregion
}
