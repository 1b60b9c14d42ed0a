using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Library
{
	using System.Xml;

	#region Class ChartPath

	/// <summary>
	/// A filled path: backdrops, bars, areas, pie slices, line nodes and legend swatches.
	/// </summary>
	public class ChartPath : ChartItem
	{
		#region Public Constructor

		public
		ChartPath()
		{
			Path = new GraphicsPath();
		}

		#endregion

		#region Public Accessors

		static
		public string
		Name
		{
			get { return ("Path"); }
		}

		#endregion

		#region Public Fields

		public GraphicsPath Path;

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
			// Points are written as MyDrawing text separated by spaces, and the point types as
			// numbers separated by commas, one for each point.
			if (Path.PointCount > 0)
			{
				PointF[] points = Path.PathPoints;
				byte[] types = Path.PathTypes;
				string[] p_text = new string[points.Length];
				string[] t_text = new string[types.Length];
				for (int i = 0; i < points.Length; i++)
				{
					p_text[i] = MyDrawing.ToString(points[i]);
					t_text[i] = MyConvert.ToString((int)types[i]);
				}
				e.SetAttribute("Points", string.Join(" ", p_text));
				e.SetAttribute("Types", string.Join(",", t_text));
			}
		}

		public override void
		MarkupIn(XmlElement e)
		{
			base.MarkupIn(e);
			Path.Dispose();
			string p_text = e.GetAttribute("Points");
			if (p_text.Length > 0)
			{
				string[] p_list = p_text.Split(' ');
				string[] t_list = e.GetAttribute("Types").Split(',');
				PointF[] points = new PointF[p_list.Length];
				byte[] types = new byte[p_list.Length];
				for (int i = 0; i < p_list.Length; i++)
				{
					points[i] = MyDrawing.ToPointF(p_list[i]);
					types[i] = (byte)MyConvert.ToInt32(t_list[i]);
				}
				Path = new GraphicsPath(points, types);
			}
			else
			{
				// A path written without points reads back empty.
				Path = new GraphicsPath();
			}
		}

		public override void
		Render
		(Color DefaultColor, Graphics MyGraphics, RectangleF MyRect)
		{
			if (Path.PointCount > 0)
			{
				GraphicsPath path = (GraphicsPath)Path.Clone();
				path.Transform(new Matrix(MyRect.Width, 0, 0, MyRect.Height, MyRect.X, MyRect.Y));

				// The shadow is filled first, offset down and right, so the path covers it.
				if (Shadow)
				{
					float blur = GetShadowOffset(MyRect);
					GraphicsPath shadow = (GraphicsPath)path.Clone();
					shadow.Transform(new Matrix(1, 0, 0, 1, blur, blur));
					using (Brush brush = new SolidBrush(GetShadowColor()))
					{
						MyGraphics.FillPath(brush, shadow);
					}
					shadow.Dispose();
				}

				using (Brush brush = new SolidBrush(GetColor(DefaultColor)))
				{
					MyGraphics.FillPath(brush, path);
				}
				path.Dispose();
			}
		}

		public override void
		Free()
		{
			Path.Dispose();
			Path = new GraphicsPath();
		}

		#endregion
	}

	#endregion
}
