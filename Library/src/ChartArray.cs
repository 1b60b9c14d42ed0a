/*
 * Holds a chart item that draws a bitmap and a set of static helpers that turn value lists into
 * chart items. ChartImage saves its placement as XML attributes and its bitmap as base64 PNG text,
 * reads both back, and draws the bitmap into a target rectangle with optional shadow, alpha and
 * gamma. PlotGraph reads a PlotList, whose PlotData entries give From and To as fractions, and
 * appends lines, paths and text to a ChartList in coordinates relative to the whole chart, with
 * PlotRect as the shared plot area. Each generated item copies the colour, alpha, gamma, shadow
 * and font settings of the PlotList.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace Library
{
	using System.Xml;

	#region Class ChartImage

	/// <summary>
	/// A chart item that owns a Bitmap and draws it at a point given as fractions of the target
	/// rectangle; its height is a fraction of that rectangle's height and its width follows the
	/// bitmap's own aspect ratio.
	/// </summary>
	public class ChartImage : ChartItem
	{
		#region Public Constructor

		public
		ChartImage()
		{
			// Height starts at zero, and Render draws nothing until it is set above zero.
			TheImage = null;
			ThePoint = PointF.Empty;
			XAlign = ChartXAlign.Left;
			YAlign = ChartYAlign.Top;
			Height = 0;
		}

		#endregion

		#region Public Accessors

		private Bitmap the_image;
		/// <summary>
		/// The setter disposes the bitmap it held before storing the new one, so this item owns its
		/// bitmap, and a bitmap that has been replaced must not be used again. Assigning null only
		/// releases the current bitmap.
		/// </summary>
		public Bitmap TheImage
		{
			get { return (the_image); }
			set
			{
				if (the_image != null)
				{
					the_image.Dispose();
				}
				the_image = value;
			}
		}

		static
		public string
		Name
		{
			// Also used as the XML element name by MakeElement.
			get { return ("Image"); }
		}

		#endregion

		#region Public Fields

		/// <summary>
		/// Fractions of the target rectangle: (0.5, 0.5) is its centre. XAlign and YAlign say which
		/// edge or centre of the image sits on this point.
		/// </summary>
		public PointF ThePoint;
		public ChartXAlign XAlign;
		public ChartYAlign YAlign;
		/// <summary>
		/// Image height as a fraction of the target rectangle's height; zero or less disables
		/// drawing.
		/// </summary>
		public float Height;

		#endregion

		#region Public Methods

		public override XmlElement
		MakeElement(XmlElement e_root)
		{
			// Creates a child element named after Name and appends it to e_root, so the caller
			// gets an element that is already attached to the document.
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

				// Alignments are written as integers only when they differ from Left and Top,
				// which keeps the markup short.
				if (XAlign != ChartXAlign.Left)
				{
					e.SetAttribute("XAlign", MyConvert.ToString((int)XAlign));
				}

				if (YAlign != ChartYAlign.Top)
				{
					e.SetAttribute("YAlign", MyConvert.ToString((int)YAlign));
				}

				e.SetAttribute("Height", MyConvert.ToString(Height));
			}
			// The bitmap goes into the element's text as base64 PNG, and MarkupIn reads it back
			// from the first text child.
			if (TheImage != null)
			{
				string base64 = Picture.ToBase64(TheImage, ImageFormat.Png);
				XmlText text = e.OwnerDocument.CreateTextNode(base64);
				e.AppendChild(text);
			}
		}

		public override void
		MarkupIn(XmlElement e)
		{
			// A missing attribute leaves the current value unchanged rather than restoring the
			// default. An alignment that cannot be parsed falls back to Left or Top.
			base.MarkupIn(e);
			{
				if (e.HasAttribute("Point")) ThePoint = MyDrawing.ToPointF(e.GetAttribute("Point"));

				if (e.HasAttribute("XAlign"))
				{
					try
					{
						XAlign = (ChartXAlign)MyConvert.ToInt32(e.GetAttribute("XAlign"));
					}
					catch
					{
						XAlign = ChartXAlign.Left;
					}
				}

				if (e.HasAttribute("YAlign"))
				{
					try
					{
						YAlign = (ChartYAlign)MyConvert.ToInt32(e.GetAttribute("YAlign"));
					}
					catch
					{
						YAlign = ChartYAlign.Top;
					}
				}

				if (e.HasAttribute("Height")) Height = MyConvert.ToSingle(e.GetAttribute("Height"));
			}
			string base64 = string.Empty;
			// Only the first text child is read; any later text nodes are ignored.
			foreach (XmlNode node in e.ChildNodes)
			{
				if (node.NodeType == XmlNodeType.Text)
				{
					base64 = node.Value;
					break;
				}
			}
			// Without image text the bitmap is set to null, which through the setter also disposes
			// any bitmap that was loaded before.
			if (base64.Length > 0)
			{
				TheImage = Picture.FromBase64(base64);
			}
			else
			{
				TheImage = null;
			}
		}

		public override void
		Render
		(Color DefaultColor, Graphics MyGraphics, RectangleF MyRect)
		{
			if (TheImage != null)
			{
				if (Height > 0)
				{
					// Worked case: MyRect is 800x600 at the origin, ThePoint is (0.5, 0.5), Height
					// is 0.2 and the bitmap is 200x100, so ratio is 2. That gives a width of
					// 0.2*2*600 = 240, a height of 120 and a corner at (400, 300). Centre
					// alignment on both axes then moves the corner to (280, 240).
					float ratio = (float)TheImage.Width / TheImage.Height;
					// The shadow offset scales with the target height: 600 * 0.0125 = 7.5, cut to
					// 7 pixels. It never falls below 1.
					float blur = Math.Max(1, MyRect.Height * 0.0125f);

					Color shadow_color = GetShadowColor();
					Brush brush = new SolidBrush(shadow_color);

					Rectangle image_rect = Rectangle.Empty;
					// The casts truncate, so placement and size are whole pixels.
					image_rect.X = (int)(MyRect.X + ThePoint.X*MyRect.Width);
					image_rect.Y = (int)(MyRect.Y + ThePoint.Y*MyRect.Height);
					image_rect.Width = (int)(Height*ratio*MyRect.Height);
					image_rect.Height = (int)(Height*MyRect.Height);

					switch (XAlign)
					{
						case ChartXAlign.Left: break;
						case ChartXAlign.Center:
							image_rect.X -= image_rect.Width / 2;
							break;
						case ChartXAlign.Right:
							image_rect.X -= image_rect.Width;
							break;
					}

					switch (YAlign)
					{
						case ChartYAlign.Top: break;
						case ChartYAlign.Center:
							image_rect.Y -= image_rect.Height / 2;
							break;
						case ChartYAlign.Bottom:
							image_rect.Y -= image_rect.Height;
							break;
					}

					Rectangle shadow_rect = image_rect;
					shadow_rect.Offset((int)blur, (int)blur);

					// The shadow is filled before the image is drawn, so the image covers all of
					// it except the offset strip at the right and bottom.
					if (Shadow)
					{
						MyGraphics.FillRectangle(brush, shadow_rect);
					}

					// Identity colour matrix except the alpha term, which scales every pixel's
					// alpha by Alpha; gamma is applied as well.
					ColorMatrix cm = new ColorMatrix();
					cm.Matrix00 = 1.0f;
					cm.Matrix11 = 1.0f;
					cm.Matrix22 = 1.0f;
					cm.Matrix33 = Alpha;
					cm.Matrix44 = 1.0f;
					ImageAttributes ia = new ImageAttributes();
					ia.SetColorMatrix(cm, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
					ia.SetGamma(Gamma);

					// The whole source bitmap is stretched into image_rect.
					MyGraphics.DrawImage(TheImage, image_rect, 0, 0, TheImage.Width, TheImage.Height, GraphicsUnit.Pixel, ia);

					// Only the drawing helpers are disposed here; the bitmap stays owned by the
					// item.
					ia.Dispose();
					brush.Dispose();
				}
			}
		}

		public override void
		Free()
		{
			// Goes through the setter, which disposes the bitmap.
			TheImage = null;
		}

		#endregion
	}

	#endregion
	#region Class PlotGraph

	/// <summary>
	/// Static builders that append chart items to a ChartList. All coordinates are fractions of the
	/// chart, and horizontal sizes are divided by chart.Ratio wherever a shape must keep the same
	/// extent in both directions.
	/// </summary>
	public class PlotGraph
	{
		/// <summary>
		/// Plot area shared by every builder: x from 0.2 to 0.8 and y from 0.25 to 0.85. It is a
		/// mutable static, so changing it moves every later plot.
		/// </summary>
		static public RectangleF PlotRect = new RectangleF(0.2f, 0.25f, 0.6f, 0.6f);
		
		static public void
		Backdrop
		(ChartList chart, Color the_color)
		{
			ChartPath cp = new ChartPath();
			cp.TheColor = the_color;
			cp.Path.StartFigure();
			// Covers the whole chart, the unit square, with one path in the given colour.
			cp.Path.AddRectangle(new RectangleF(0, 0, 1, 1));
			cp.Path.CloseFigure();

			chart.Add(cp);
		}

		static public void
		XAxis
		(ChartList chart, PlotList plot)
		{
			// The overloads default to drawing the axis line with unstaggered labels.
			PlotGraph.XAxis(chart, plot, true);
		}

		static public void
		XAxis
		(ChartList chart, PlotList plot, bool axis)
		{
			PlotGraph.XAxis(chart, plot, axis, false);
		}

		static public void
		XAxis
			(ChartList chart, PlotList plot, bool axis, bool step)
		{
			RectangleF rect = PlotGraph.PlotRect;
			// Pushes the axis 0.0125 outside the plot area. With Ratio 1 the rectangle becomes
			// (0.1875, 0.2375, 0.625, 0.625), so the axis lies at y = 0.8625.
			rect.Inflate(0.0125f / chart.Ratio, 0.0125f);

			if (axis)
			{
				ChartLine line = new ChartLine();
				line.TheColor = plot.TheColor;
				line.Alpha = plot.Alpha;
				line.Gamma = plot.Gamma;
				line.Shadow = plot.Shadow;
				line.Add(
					new PointF(rect.X, rect.Y + rect.Height)
				);
				line.Add(
					new PointF(rect.X + rect.Width, rect.Y + rect.Height)
				);
				chart.Add(line);
			}
			// Each entry owns one slot of width prect.Width / count, and its label is centred in
			// that slot. With count 4 the slot is 0.15, so entry 1 sits at 0.2 + 0.15 + 0.075 =
			// 0.425. Null entries and entries with empty labels leave their slot empty.
			int count = plot.Count;
			if (count > 0)
			{
				RectangleF prect = PlotGraph.PlotRect;
				for (int i = 0; i < count; i++)
				{
					int sample = count;
					PlotData pointdata = plot[i];
					if (pointdata != null)
					{
						if (pointdata.Label.Length > 0)
						{
							float nx = prect.X + prect.Width / sample * i + prect.Width / sample * 0.5f;
							float ny = rect.Y + rect.Height;

							// When step is set, labels at odd indexes drop by one font size so
							// neighbouring labels do not overlap.
							if (step && i % 2 == 1)
							{
								ny += plot.FSize;
							}

							ChartText text = new ChartText();
							text.TheColor = plot.TheColor;
							text.Alpha = plot.Alpha;
							text.Gamma = plot.Gamma;
							text.Shadow = plot.Shadow;
							text.FName = plot.FName;
							text.FStyle = plot.FStyle;
							text.FSize = plot.FSize;

							text.Text = pointdata.Label;
							text.ThePoint = new PointF(nx, ny);
							text.XAlign = ChartXAlign.Center;
							text.YAlign = ChartYAlign.Top;
							chart.Add(text);
						}
					}
				}
			}
		}

		static public void
			YAxis
			(ChartList chart, PlotList plot)
		{
			// The overloads default to the left side, with both the axis line and grid lines
			// drawn.
			PlotGraph.YAxis(chart, plot, PlotSide.Left);
		}

		static public void
			YAxis
			(ChartList chart, PlotList plot, PlotSide side)
		{
			PlotGraph.YAxis(chart, plot, side, true);
		}

		static public void
			YAxis
			(ChartList chart, PlotList plot, PlotSide side, bool axis)
		{
			PlotGraph.YAxis(chart, plot, side, axis, true);
		}

		static public void
			YAxis
			(ChartList chart, PlotList plot, PlotSide side, bool axis, bool grid)
		{
			RectangleF rect = PlotGraph.PlotRect;
			rect.Inflate(0.0125f / chart.Ratio, 0.0125f);

			// On the left, labels are right-aligned at the axis so they extend away from the plot;
			// PlotSide.Right flips both the position and the alignment.
			float x = rect.X;
			ChartXAlign x_align = ChartXAlign.Right;
			switch (side)
			{
				case PlotSide.Right:
					x = rect.X + rect.Width;
					x_align = ChartXAlign.Left;
					break;
			}

			if (axis)
			{
				ChartLine line = new ChartLine();
				line.TheColor = plot.TheColor;
				line.Alpha = plot.Alpha;
				line.Gamma = plot.Gamma;
				line.Shadow = plot.Shadow;
				line.Add(
					new PointF(x, rect.Y + rect.Height)
				);
				line.Add(
					new PointF(x, rect.Y)
				);
				chart.Add(line);
			}
			int count = plot.Count;
			if (count > 0)
			{
				RectangleF prect = PlotGraph.PlotRect;
				for (int i = 0; i < count; i++)
				{
					PlotData pointdata = plot[i];
					if (pointdata != null)
					{
						if (pointdata.Label.Length > 0)
						{
							float nx = x;
							// Each entry's To value gives its height in the plot area: To 0.5
							// gives 0.25 + 0.6 - 0.3 = 0.55. The entries act as tick marks and
							// their labels as the tick text.
							float ny = prect.Y + prect.Height - prect.Height * pointdata.To;

							if (grid)
							{
								// No grid line is drawn for a To of zero, but its label still is.
								if (pointdata.To != 0)
								{
									ChartLine line = new ChartLine();
									line.TheColor = plot.TheColor;
									line.Alpha = plot.Alpha;
									line.Gamma = plot.Gamma;
									line.Shadow = plot.Shadow;
									line.Add(
										new PointF(rect.X, ny)
									);
									line.Add(
										new PointF(rect.X + rect.Width, ny)
									);
									chart.Add(line);
								}
							}

							ChartText text = new ChartText();
							text.TheColor = plot.TheColor;
							text.Alpha = plot.Alpha;
							text.Gamma = plot.Gamma;
							text.Shadow = plot.Shadow;
							text.FName = plot.FName;
							text.FStyle = plot.FStyle;
							text.FSize = plot.FSize;

							text.Text = pointdata.Label;
							text.ThePoint = new PointF(nx, ny);
							text.XAlign = x_align;
							text.YAlign = ChartYAlign.Center;
							chart.Add(text);
						}
					}
				}
			}
		}

		static public void
		Bar
		(ChartList chart, PlotList plot)
		{
			// One bar per entry whose Span is not zero, drawn in that entry's slot. Null entries
			// and entries with zero Span only leave their slot empty.
			int count = plot.Count;
			if (count > 0)
			{
				RectangleF rect = PlotGraph.PlotRect;
				for (int i = 0; i < count; i++)
				{
					PlotData pointdata = plot[i];
					if (pointdata != null)
					{
						bool put = false;
						{
							if (pointdata.Span != 0)
							{
								put = true;
							}
						}
						if (put)
						{
							float nx = rect.X + rect.Width / count * i;
							// The bar runs from the To level down by Span*rect.Height, which ends
							// at the From level. If From exceeds To, nh is negative and the bar
							// reaches upward instead.
							float ny = rect.Y + rect.Height - rect.Height * pointdata.To;

							// The bar fills 85% of its slot and starts at the slot's left edge.
							// With count 5 the slot is 0.12, so the bar is 0.102 wide, and entry 2
							// starts at x = 0.44.
							float nw = rect.Width / count * 0.85f;
							float nh = rect.Height * pointdata.Span;

							ChartPath path = new ChartPath();
							path.TheColor = plot.TheColor;
							path.Alpha = plot.Alpha;
							path.Gamma = plot.Gamma;
							path.Shadow = plot.Shadow;
							path.Path.StartFigure();
							// Three edges plus CloseFigure make the rectangle.
							path.Path.AddLine(new PointF(nx + 0 * nw, ny + 0 * nh), new PointF(nx + 1 * nw, ny + 0 * nh));
							path.Path.AddLine(new PointF(nx + 1 * nw, ny + 0 * nh), new PointF(nx + 1 * nw, ny + 1 * nh));
							path.Path.AddLine(new PointF(nx + 1 * nw, ny + 1 * nh), new PointF(nx + 0 * nw, ny + 1 * nh));
							path.Path.CloseFigure();
							chart.Add(path);

							if (pointdata.Label.Length > 0)
							{
								ChartText text = new ChartText();
								text.TheColor = plot.TheColor;
								text.Alpha = plot.Alpha;
								text.Gamma = plot.Gamma;
								text.Shadow = plot.Shadow;
								text.FName = plot.FName;
								text.FStyle = plot.FStyle;
								text.FSize = plot.FSize;

								text.Text = pointdata.Label;
								// The label sits centred on the bar's To edge, bottom-aligned so
								// it appears above that edge.
								text.ThePoint = new PointF(nx + nw / 2, ny);
								text.XAlign = ChartXAlign.Center;
								text.YAlign = ChartYAlign.Bottom;
								chart.Add(text);
							}
						}
					}
				}
			}
		}

		static public void
		Line
		(ChartList chart, PlotList plot, float wide)
		{
			// The overloads default to a solid line, flat caps and no node markers.
			PlotGraph.Line(chart, plot, wide, System.Drawing.Drawing2D.DashStyle.Solid, System.Drawing.Drawing2D.LineCap.Flat, System.Drawing.Drawing2D.LineCap.Flat, PlotNode.None);
		}

		static public void
		Line
		(ChartList chart, PlotList plot, float wide, System.Drawing.Drawing2D.DashStyle dash)
		{
			PlotGraph.Line(chart, plot, wide, dash, System.Drawing.Drawing2D.LineCap.Flat, System.Drawing.Drawing2D.LineCap.Flat, PlotNode.None);
		}

		static public void
		Line
		(ChartList chart, PlotList plot, float wide, System.Drawing.Drawing2D.LineCap cap_start, System.Drawing.Drawing2D.LineCap cap_stop)
		{
			PlotGraph.Line(chart, plot, wide, System.Drawing.Drawing2D.DashStyle.Solid, cap_start, cap_stop, PlotNode.None);
		}

		static public void
		Line
		(ChartList chart, PlotList plot, float wide, PlotNode node)
		{
			PlotGraph.Line(chart, plot, wide, System.Drawing.Drawing2D.DashStyle.Solid, System.Drawing.Drawing2D.LineCap.Flat, System.Drawing.Drawing2D.LineCap.Flat, node);
		}

		static public void
		Line
		(ChartList chart, PlotList plot, float wide, System.Drawing.Drawing2D.DashStyle dash, System.Drawing.Drawing2D.LineCap cap_start, System.Drawing.Drawing2D.LineCap cap_stop, PlotNode node)
		{
			// Entries whose Span is not zero become points of a polyline at their To value. A
			// single zero-Span entry between two plotted entries is skipped and the line joins its
			// neighbours. Two zero-Span entries in a row, or a null entry, end the line. A
			// zero-Span entry is plotted as the start of a new line when the entry after it has a
			// nonzero Span. Example: Spans [1, 0, 1, 0, 0, 1] give one line through entries 0 and
			// 2 and a second through entries 4 and 5.
			int count = plot.Count;
			if (count > 0)
			{
				RectangleF rect = PlotGraph.PlotRect;
				System.Collections.ArrayList nodelist = new System.Collections.ArrayList();
				System.Collections.ArrayList textlist = new System.Collections.ArrayList();
				ChartLine line = null;
				for (int i = 0; i < count; i++)
				{
					PlotData pointdata = plot[i];
					if (pointdata != null)
					{
						bool put = false;
						{
							if (pointdata.Span == 0)
							{
								if (line != null)
								{
									// A line only exists after a point was added and no null entry
									// has come since, so i is at least 1 here and the previous
									// entry is not null.
									PlotData pointdatap = plot[i - 1];
									if (pointdatap.Span == 0)
									{
										chart.Add(line);
										line = null;
									}
								}
								if (line == null)
								{
									if (i + 1 < count)
									{
										PlotData pointdatan = plot[i + 1];
										if (pointdatan != null)
										{
											if (pointdatan.Span != 0)
											{
												put = true;
											}
										}
									}
								}
							}
							else
							{
								put = true;
							}
						}
						if (put)
						{
							if (line == null)
							{
								line = new ChartLine();
								line.TheColor = plot.TheColor;
								line.Alpha = plot.Alpha;
								line.Gamma = plot.Gamma;
								line.Shadow = plot.Shadow;
								line.Dash = dash;
								line.CapStart = cap_start;
								line.CapStop = cap_stop;
								line.Wide = wide;
							}
							// Points sit at slot centres, the same x positions XAxis uses for its
							// labels.
							float nx = rect.X + rect.Width / count * i + rect.Width / count * 0.5f;
							float ny = rect.Y + rect.Height - rect.Height * pointdata.To;

							line.Add(new PointF(nx, ny));

							if (node != PlotNode.None)
							{
								ChartPath path = new ChartPath();
								path.TheColor = plot.TheColor;
								path.Alpha = plot.Alpha;
								path.Gamma = plot.Gamma;
								path.Shadow = plot.Shadow;
								path.Path.StartFigure();

								// The marker radius is wide in y and wide / Ratio in x, so a
								// circle keeps the same extent in both directions.
								float x_size = wide / chart.Ratio;
								float y_size = wide;
								switch (node)
								{
									case PlotNode.Circle:
										path.Path.AddEllipse(nx - x_size, ny - y_size, x_size * 2, y_size * 2);
										break;
									case PlotNode.Square:
										{
											// A half-side of r*sqrt(pi)/2 gives a square of area
											// pi*r^2, the same area as the circle marker.
											float value = (float)Math.Sqrt(Math.PI) / 2;
											x_size *= value;
											y_size *= value;

											path.Path.AddLine(new PointF(nx - x_size, ny - y_size), new PointF(nx + x_size, ny - y_size));
											path.Path.AddLine(new PointF(nx + x_size, ny - y_size), new PointF(nx + x_size, ny + y_size));
											path.Path.AddLine(new PointF(nx + x_size, ny + y_size), new PointF(nx - x_size, ny + y_size));
										}
										break;
									case PlotNode.Diamond:
										{
											// A half-diagonal of r*sqrt(pi/2) gives a diamond of
											// area 2*(pi/2)*r^2, again equal to the circle's area.
											float value = (float)Math.Sqrt(Math.PI / 2);
											x_size *= value;
											y_size *= value;

											path.Path.AddLine(new PointF(nx - x_size, ny), new PointF(nx, ny - y_size));
											path.Path.AddLine(new PointF(nx, ny - y_size), new PointF(nx + x_size, ny));
											path.Path.AddLine(new PointF(nx + x_size, ny), new PointF(nx, ny + y_size));
										}
										break;
								}
								path.Path.CloseFigure();
								nodelist.Add(path);
							}

							if (pointdata.Label.Length > 0)
							{
								ChartText text = new ChartText();
								text.TheColor = plot.TheColor;
								text.Alpha = plot.Alpha;
								text.Gamma = plot.Gamma;
								text.Shadow = plot.Shadow;
								text.FName = plot.FName;
								text.FStyle = plot.FStyle;
								text.FSize = plot.FSize;

								text.Text = pointdata.Label;
								// Labels are raised by wide above the point so they clear the
								// line.
								text.ThePoint = new PointF(nx, ny - wide);
								text.XAlign = ChartXAlign.Center;
								text.YAlign = ChartYAlign.Bottom;
								textlist.Add(text);
							}
						}
					}
					else
					{
						if (line != null)
						{
							chart.Add(line);
							line = null;
						}
					}
				}
				// Flushes the last open line.
				if (line != null)
				{
					chart.Add(line);
				}
				// Markers and labels are appended only after every line, so they come after all
				// line segments in the chart list.
				if (nodelist.Count > 0)
				{
					chart.List.InsertRange(chart.List.Count, nodelist);
				}
				if (textlist.Count > 0)
				{
					chart.List.InsertRange(chart.List.Count, textlist);
				}
			}
		}

		static public void
		Area
		(ChartList chart, PlotList plot)
		{
			// Uses the same run rules as Line, with a non-empty pointlist playing the part of the
			// open line. Each run becomes one filled polygon between the From and To levels.
			int count = plot.Count;
			if (count > 0)
			{
				RectangleF rect = PlotGraph.PlotRect;
				System.Collections.ArrayList textlist = new System.Collections.ArrayList();
				System.Collections.ArrayList pointlist = new System.Collections.ArrayList();
				for (int i = 0; i < count; i++)
				{
					PlotData pointdata = plot[i];
					if (pointdata != null)
					{
						bool put = false;
						{
							if (pointdata.Span == 0)
							{
								if (pointlist.Count > 0)
								{
									// A non-empty pointlist means the previous entry was put, so
									// it is not null.
									PlotData pointdatap = plot[i - 1];
									if (pointdatap.Span == 0)
									{
										ChartPath path = new ChartPath();
										path.TheColor = plot.TheColor;
										path.Alpha = plot.Alpha;
										path.Gamma = plot.Gamma;
										path.Shadow = plot.Shadow;
										path.Path.StartFigure();
										path.Path.AddPolygon((PointF[])pointlist.ToArray(typeof(PointF)));
										path.Path.CloseFigure();
										chart.Add(path);

										pointlist.Clear();
									}
								}
								if (pointlist.Count == 0)
								{
									if (i + 1 < count)
									{
										PlotData pointdatan = plot[i + 1];
										if (pointdatan != null)
										{
											if (pointdatan.Span != 0)
											{
												put = true;
											}
										}
									}
								}
							}
							else
							{
								put = true;
							}
						}
						if (put)
						{
							float nx = rect.X + rect.Width / count * i + rect.Width / count * 0.5f;
							float ny = rect.Y + rect.Height - rect.Height * pointdata.From;
							// From points are inserted at the front and To points appended at the
							// end, so the polygon runs along To from left to right and back along
							// From. For two entries the list is [F1, F0, T0, T1].
							pointlist.Insert(0, new PointF(nx, ny));

							nx = rect.X + rect.Width / count * i + rect.Width / count * 0.5f;
							ny = rect.Y + rect.Height - rect.Height * pointdata.To;
							pointlist.Add(new PointF(nx, ny));

							// The label is placed at the To point, because nx and ny were just
							// reassigned to it.
							if (pointdata.Label.Length > 0)
							{
								ChartText text = new ChartText();
								text.TheColor = plot.TheColor;
								text.Alpha = plot.Alpha;
								text.Gamma = plot.Gamma;
								text.Shadow = plot.Shadow;
								text.FName = plot.FName;
								text.FStyle = plot.FStyle;
								text.FSize = plot.FSize;

								text.Text = pointdata.Label;
								text.ThePoint = new PointF(nx, ny);
								text.XAlign = ChartXAlign.Center;
								text.YAlign = ChartYAlign.Bottom;
								textlist.Add(text);
							}
						}
					}
					else
					{
						if (pointlist.Count > 0)
						{
							ChartPath path = new ChartPath();
							path.TheColor = plot.TheColor;
							path.Alpha = plot.Alpha;
							path.Gamma = plot.Gamma;
							path.Shadow = plot.Shadow;
							path.Path.StartFigure();
							path.Path.AddPolygon((PointF[])pointlist.ToArray(typeof(PointF)));
							path.Path.CloseFigure();
							chart.Add(path);

							pointlist.Clear();
						}
					}
				}
				if (pointlist.Count > 0)
				{
					ChartPath path = new ChartPath();
					path.TheColor = plot.TheColor;
					path.Alpha = plot.Alpha;
					path.Gamma = plot.Gamma;
					path.Shadow = plot.Shadow;
					path.Path.StartFigure();
					path.Path.AddPolygon((PointF[])pointlist.ToArray(typeof(PointF)));
					path.Path.CloseFigure();
					chart.Add(path);

					pointlist.Clear();
				}
				// Labels are appended only after every area polygon.
				if (textlist.Count > 0)
				{
					chart.List.InsertRange(chart.List.Count, textlist);
				}
			}
		}

		static public void
		Pie
		(ChartList chart, PlotList plot)
		{
			// Without a rectangle, the pie fills PlotRect.
			PlotGraph.Pie(chart, plot, PlotGraph.PlotRect);
		}

		static public void
		Pie
		(ChartList chart, PlotList plot, RectangleF rect)
		{
			int count = plot.Count;
			if (count > 0)
			{
				RectangleF r2 = RectangleF.Empty;

				// r2 is the largest region centred in rect whose width equals its height divided
				// by chart.Ratio. Example: rect 0.6 x 0.6 with Ratio 4/3 gives check 1 > 0.75, so
				// side = 0.45 and r2 spans x 0.275 to 0.725 with the full height.
				float check = rect.Width / rect.Height;
				if (check > (1.0f / chart.Ratio))
				{
					float side = rect.Height / chart.Ratio;
					r2.X = rect.X + (rect.Width - side) / 2;
					r2.Y = rect.Y;
					r2.Width = side;
					r2.Height = rect.Height;
				}
				else
				{
					float side = rect.Width * chart.Ratio;
					r2.X = rect.X;
					r2.Y = rect.Y + (rect.Height - side) / 2;
					r2.Width = rect.Width;
					r2.Height = side;
				}
				for (int i = 0; i < count; i++)
				{
					PlotData pointdata = plot[i];
					if (pointdata != null)
					{
						bool put = false;
						{
							if (pointdata.Span != 0)
							{
								put = true;
							}
						}
						if (put)
						{
							// From and To are fractions of a full turn. From 0 and To 0.25 give a
							// 90-degree slice, measured clockwise from the positive x axis as GDI+
							// arcs are.
							float from = 360 * pointdata.From;
							float to = 360 * pointdata.To;
							float span = 360 * pointdata.Span;

							RectangleF rect2 = new RectangleF(r2.X, r2.Y, r2.Width, r2.Height);
							// A breakout slice is moved outward along its mid angle by 20% of each
							// radius; a slice from 0 to 0.25 moves along 45 degrees.
							if ((pointdata.Option & PlotData.OptBreakout) != 0)
							{
								#region mid angle

								float rad = (float)(((from + to) / 2.0) * Math.PI / 180.0);

								#endregion

								#region inflated radius

								float rx = (rect2.Width / 2) * 0.2f;
								float ry = (rect2.Height / 2) * 0.2f;

								#endregion

								#region inflated delta

								float dx = rx * (float)(Math.Cos(rad));
								float dy = ry * (float)(Math.Sin(rad));

								#endregion

								rect2.X += dx;
								rect2.Y += dy;
							}

							ChartPath path = new ChartPath();
							path.TheColor = plot.TheColor;
							path.Alpha = plot.Alpha;
							path.Gamma = plot.Gamma;
							path.Shadow = plot.Shadow;
							path.Path.StartFigure();
							// The slice is its arc and a line to the centre: Mono's AddPie rounds the
							// centre to whole units, which relative coordinates cannot bear.
							path.Path.AddArc(rect2.X, rect2.Y, rect2.Width, rect2.Height, from, span);
							path.Path.AddLine(path.Path.GetLastPoint(), new PointF(rect2.X + rect2.Width / 2, rect2.Y + rect2.Height / 2));
							path.Path.CloseFigure();
							chart.Add(path);

							if (pointdata.Label.Length > 0)
							{
								#region mid angle

								float rad = (float)(((from + to) / 2.0) * Math.PI / 180.0);

								#endregion

								#region inflated radius

								// The label sits at 120% of the radius along the mid angle. It
								// uses rect2 after any breakout shift, so the label moves with its
								// slice.
								float rx = (rect2.Width / 2) * 1.200f;
								float ry = (rect2.Height / 2) * 1.200f;

								#endregion

								#region text position

								float ex = rect2.X + rect2.Width / 2 + rx * (float)(Math.Cos(rad));
								float ey = rect2.Y + rect2.Height / 2 + ry * (float)(Math.Sin(rad));

								#endregion

								ChartText text = new ChartText();
								text.TheColor = plot.TheColor;
								text.Alpha = plot.Alpha;
								text.Gamma = plot.Gamma;
								text.Shadow = plot.Shadow;
								text.FName = plot.FName;
								text.FStyle = plot.FStyle;
								text.FSize = plot.FSize;

								text.Text = pointdata.Label;
								text.ThePoint = new PointF(ex, ey);
								text.XAlign = ChartXAlign.Center;
								text.YAlign = ChartYAlign.Center;
								chart.Add(text);
							}
						}
					}
				}
			}
		}

		static public void
		Legend
		(ChartList chart, PlotList plot, string label, Color the_color, PointF the_point)
		{
			// The text takes the_color, but the swatch below uses the plot's colour, alpha and
			// gamma.
			ChartText text = new ChartText();
			text.Text = label;
			text.TheColor = the_color;
			text.Shadow = plot.Shadow;
			text.FName = plot.FName;
			text.FStyle = plot.FStyle;
			text.FSize = plot.FSize;
			text.ThePoint = the_point;
			chart.Add(text);

			ChartPath cp = new ChartPath();
			cp.TheColor = plot.TheColor;
			cp.Alpha = plot.Alpha;
			cp.Gamma = plot.Gamma;
			cp.Shadow = plot.Shadow;
			{
				// The swatch is 0.85 font sizes tall and 0.85 font sizes divided by Ratio wide.
				// Its left edge is one font size divided by Ratio left of the text point, and its
				// bottom is one font size below that point.
				float xs1 = text.FSize / chart.Ratio;
				float ys1 = text.FSize;
				float xs2 = xs1 * 0.85f;
				float ys2 = ys1 * 0.85f;

				float px = text.ThePoint.X - xs1;
				float py = text.ThePoint.Y + (ys1 - ys2);

				cp.Path.StartFigure();
				cp.Path.AddRectangle(new RectangleF(px, py, xs2, ys2));
				cp.Path.CloseFigure();
			}
			chart.Add(cp);
		}
	}

	#endregion

	#region Class PlotData

	/// <summary>
	/// One value in a plot. PlotGraph reads From and To as fractions of the plot height, or of a
	/// full turn in Pie, and Label as optional text.
	/// </summary>
	public class PlotData
	{
		/// <summary>
		/// Bit flag tested in Option by Pie only; when set, the slice is drawn moved out from the
		/// centre.
		/// </summary>
		public static
		int OptBreakout = 0x010000;

		public float From;
		public float To;
		public string Label;
		public int Option;

		public
		PlotData()
		{
			From = 0.0f;
			To = 0.0f;
			Label = string.Empty;
			Option = 0;
		}

		public
		PlotData(float Data)
		{
			From = 0.0f;
			// With From at zero, Span equals Data.
			To = Data;
			Label = string.Empty;
			Option = 0;
		}

		public
		PlotData(float Data, string Label)
		{
			From = 0.0f;
			To = Data;
			this.Label = Label;
			Option = 0;
		}

		public
		PlotData(float From, float To)
		{
			this.From = From;
			this.To = To;
			this.Label = string.Empty;
			Option = 0;
		}

		public
		PlotData(float From, float To, string Label)
		{
			this.From = From;
			this.To = To;
			this.Label = Label;
			Option = 0;
		}

		public
		PlotData(string Label)
		{
			// A label-only entry has zero Span, so Bar and Pie skip it, but XAxis and YAxis still
			// draw its label.
			From = 0.0f;
			To = 0.0f;
			this.Label = Label;
			Option = 0;
		}

		public
		float
		Span
		{
			// Zero Span means Bar and Pie draw nothing for the entry, and Line and Area may treat
			// it as a gap.
			get { return (To - From); }
		}
	}

	#endregion
	#region Class PlotList

	/// <summary>
	/// The entries to plot plus the style that PlotGraph copies onto every item it creates from
	/// them. FSize uses the same chart-relative units as positions; XAxis and Legend also use it as
	/// an offset.
	/// </summary>
	public class PlotList
	{
		/// <summary>
		/// Null entries are allowed and act as gaps; any other object that is not PlotData makes
		/// the indexer's cast throw.
		/// </summary>
		public System.Collections.ArrayList List;
		public Color TheColor;
		public float Alpha;
		public float Gamma;
		public bool Shadow;
		public string FName;
		public FontStyle FStyle;
		public float FSize;

		public
		PlotList()
		{
			List = new System.Collections.ArrayList();
			TheColor = Color.Empty;
			Alpha = 1.0f;
			Gamma = 1.0f;
			Shadow = false;
			FName = "Microsoft Sans Serif";
			FStyle = FontStyle.Regular;
			FSize = 0.05f;
		}

		public
		int Count
		{
			get { return (List.Count); }
		}

		public
		PlotData
		this[int i]
		{
			get
			{
				return ((PlotData)List[i]);
			}
		}

		public
		void
		Clear()
		{
			List.Clear();
		}

		public
		int
		Add(PlotData data)
		{
			return (List.Add(data));
		}
	}

	#endregion

	#region Enum ChartRender

	public enum ChartRender
	{
		Fill,
		Draw,
	}

	#endregion
	#region Enum ChartXAlign

	public enum ChartXAlign
	{
		/// <summary>
		/// Left means the point marks the left edge; Center subtracts half the width and Right the
		/// full width.
		/// </summary>
		Left,
		Center,
		Right,
	}

	#endregion
	#region Enum ChartYAlign

	public enum ChartYAlign
	{
		Top,
		Center,
		Bottom,
	}

	#endregion
	#region Enum PlotNode

	public enum PlotNode
	{
		/// <summary>
		/// Marker drawn at each Line point; None draws none, and the other shapes are sized to
		/// equal area.
		/// </summary>
		None,
		Circle,
		Square,
		Diamond,
	}

	#endregion
	#region Enum PlotSide

	public enum PlotSide
	{
		/// <summary>
		/// Side of the plot where YAxis draws its axis and labels.
		/// </summary>
		Left,
		Right,
	}

	#endregion
}
