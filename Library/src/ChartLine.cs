/*
 * A chart line keeps its relative points in order, writes them and its pen style to an XML
 * element, reads them back, and draws them as one connected polyline scaled into a rectangle.
 * ChartList creates the element with MakeElement, then fills it with MarkupOut. MarkupIn replaces
 * the points but leaves a style field unchanged when its attribute is absent. Render maps each
 * point through ToPixel, draws the offset shadow first when Shadow is set, then draws the line,
 * with both pens built by MakePen.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Library
{
	using System.Xml;

	#region Class ChartLine

	/// <summary>
	/// A line through its points: axes, grid lines and plotted series.
	/// </summary>
	public class ChartLine : ChartItem
	{
		#region Public Constructor

		public
		ChartLine()
		{
			the_points = new ArrayList();
			Dash = DashStyle.Solid;
			CapStart = LineCap.Flat;
			CapStop = LineCap.Flat;
			// Axes and grid lines keep the default: 0.005 of the rect height, 2 pixels on 400.
			Wide = 0.005f;
		}

		#endregion

		#region Public Accessors

		static
		public string
		Name
		{
			get { return ("Line"); }
		}

		#endregion

		#region Public Fields

		public DashStyle Dash;
		public LineCap CapStart;
		public LineCap CapStop;
		/// <summary>
		/// Pen width as a fraction of the rect height; never less than one pixel when drawn.
		/// </summary>
		public float Wide;

		#endregion

		#region Private Fields

		// The PointF values in drawing order.
		private ArrayList the_points;

		#endregion

		#region Public Methods

		public int
		Add(PointF the_point)
		{
			// Returns the point's index in drawing order, as ArrayList.Add gives it.
			return (the_points.Add(the_point));
		}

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
				string[] p_text = new string[the_points.Count];
				for (int i = 0; i < the_points.Count; i++)
				{
					p_text[i] = MyDrawing.ToString((PointF)the_points[i]);
				}
				e.SetAttribute("Points", string.Join(" ", p_text));

				if (Dash != DashStyle.Solid) e.SetAttribute("Dash", MyConvert.ToString((int)Dash));
				if (CapStart != LineCap.Flat) e.SetAttribute("CapStart", MyConvert.ToString((int)CapStart));
				if (CapStop != LineCap.Flat) e.SetAttribute("CapStop", MyConvert.ToString((int)CapStop));

				// Unlike Dash and the caps, Wide is written even at its default value.
				e.SetAttribute("Wide", MyConvert.ToString(Wide));
			}
		}

		public override void
		MarkupIn(XmlElement e)
		{
			base.MarkupIn(e);
			{
				// Clearing first makes a read replace the points instead of appending to them.
				the_points.Clear();
				string p_text = e.GetAttribute("Points");
				// GetAttribute returns an empty string for a missing attribute, so both cases
				// leave the line with no points.
				if (p_text.Length > 0)
				{
					foreach (string p in p_text.Split(' '))
					{
						the_points.Add(MyDrawing.ToPointF(p));
					}
				}

				if (e.HasAttribute("Dash")) Dash = (DashStyle)MyConvert.ToInt32(e.GetAttribute("Dash"));
				if (e.HasAttribute("CapStart")) CapStart = (LineCap)MyConvert.ToInt32(e.GetAttribute("CapStart"));
				if (e.HasAttribute("CapStop")) CapStop = (LineCap)MyConvert.ToInt32(e.GetAttribute("CapStop"));
				if (e.HasAttribute("Wide")) Wide = MyConvert.ToSingle(e.GetAttribute("Wide"));
			}
		}

		public override void
		Render
		(Color DefaultColor, Graphics MyGraphics, RectangleF MyRect)
		{
			// A single point draws nothing.
			if (the_points.Count > 1)
			{
				PointF[] points = new PointF[the_points.Count];
				for (int i = 0; i < points.Length; i++)
				{
					points[i] = ToPixel((PointF)the_points[i], MyRect);
				}
				// Wide 0.005 on a 100-pixel-high rect gives 0.5, which is raised to 1.
				float width = Math.Max(1, Wide * MyRect.Height);

				if (Shadow)
				{
					float blur = GetShadowOffset(MyRect);
					PointF[] shadow = new PointF[points.Length];
					for (int i = 0; i < points.Length; i++)
					{
						// The offset is 1.25% of the rect height, so a 400-pixel-high rect shifts
						// the shadow 5 pixels right and down.
						shadow[i] = new PointF(points[i].X + blur, points[i].Y + blur);
					}
					using (Pen pen = MakePen(GetShadowColor(), width))
					{
						MyGraphics.DrawLines(pen, shadow);
					}
				}

				// The line is drawn after the shadow so that it covers it.
				using (Pen pen = MakePen(GetColor(DefaultColor), width))
				{
					MyGraphics.DrawLines(pen, points);
				}
			}
		}

		#endregion

		#region Private Methods

		private Pen
		MakePen(Color the_color, float width)
		{
			Pen pen = new Pen(the_color, width);
			pen.DashStyle = Dash;
			pen.StartCap = CapStart;
			pen.EndCap = CapStop;
			// Both pens get round joins, so the corners of the shadow match the corners of the
			// line.
			pen.LineJoin = LineJoin.Round;

			return (pen);
		}

		#endregion
	}

	#endregion
}
