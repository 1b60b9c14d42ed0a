using System;
using System.Collections;
using System.Drawing;
using System.Globalization;

namespace Library
{
	using System.Xml;

	#region Class Graph

	/// <summary>
	/// A graph of series over a range of columns (such as ages), with a title, a legend and axes
	/// sized by AutoColumn and AutoRow. It keeps its data and draws through PlotGraph onto a
	/// ChartList built for the shape of the rectangle it is rendered into.
	/// </summary>
	public class Graph
	{
		#region Public Constructor

		public
		Graph()
		{
			Name = string.Empty;
			Reset();
		}

		#endregion

		#region Public Fields

		/// <summary>
		/// The graph's name, by which a host finds it. Reset keeps it.
		/// </summary>
		public string Name;
		public string Description;
		/// <summary>
		/// Relative places: the title's top centre and the legend's first label.
		/// </summary>
		public float TitleX;
		public float TitleY;
		public float LegendX;
		public float LegendY;
		/// <summary>
		/// Axes and grid lines.
		/// </summary>
		public Color ColorOfBase;
		/// <summary>
		/// The colour that stands for transparent among the graph's colours, so none of the
		/// others may be it. It is kept and written with them; the graph itself is drawn
		/// straight onto its ground, where nothing needs it.
		/// </summary>
		public Color ColorOfMask;
		public Color ColorOfLabel;
		public Color ColorOfLegend;
		public Color ColorOfTitle;

		#endregion

		#region Private Fields

		private class Series
		{
			public string Name;
			public int From;
			public int To;
			public Color TheColor;
			public int Style;
			public double[] Value;
		}

		private ArrayList series_list;
		private string[] title_lines;
		private float title_size;
		// The backdrop fades from the top colour to the bottom one; empty means no backdrop.
		private Color fade_top;
		private Color fade_bottom;
		// Set by AutoColumn and AutoRow.
		private int column_from;
		private int column_to;
		private int column_step;
		private double row_step;
		private double row_max;

		// Labels and legends are 3.5% of the graph's height, and legend lines 6% apart.
		private const float LabelSize = 0.035f;
		private const float LegendStep = 0.06f;
		// A series of this style, such as a running total, is a line of this width over the areas.
		private const int LineStyle = 3;
		private const float LineWide = 0.008f;

		#endregion

		#region Public Accessors

		/// <summary>
		/// The places a user can move, as "TitleX,TitleY LegendX,LegendY"; text that does not
		/// hold both leaves them as they are.
		/// </summary>
		public string
		Layout
		{
			get
			{
				return (MyDrawing.ToString(new PointF(TitleX, TitleY)) + " " + MyDrawing.ToString(new PointF(LegendX, LegendY)));
			}
			set
			{
				string[] part = value.Split(' ');
				if (part.Length == 2 && part[0].IndexOf(',') > 0 && part[1].IndexOf(',') > 0)
				{
					PointF title = MyDrawing.ToPointF(part[0]);
					PointF legend = MyDrawing.ToPointF(part[1]);
					TitleX = title.X;
					TitleY = title.Y;
					LegendX = legend.X;
					LegendY = legend.Y;
				}
			}
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Clears series, title, axes and description, and restores the default places and
		/// colours: light text and lines with no backdrop, and a black mask.
		/// </summary>
		public void
		Reset()
		{
			Description = string.Empty;
			TitleX = 0.5f;
			TitleY = 0.05f;
			LegendX = 0.85f;
			LegendY = 0.25f;
			ColorOfBase = Color.White;
			ColorOfMask = Color.Black;
			ColorOfLabel = Color.White;
			ColorOfLegend = Color.White;
			ColorOfTitle = Color.White;
			series_list = new ArrayList();
			title_lines = new string[0];
			title_size = 0.05f;
			fade_top = Color.Empty;
			fade_bottom = Color.Empty;
			column_from = 0;
			column_to = -1;
			column_step = 1;
			row_step = 0;
			row_max = 0;
		}

		public void
		BackdropFade(Color top, Color bottom)
		{
			fade_top = top;
			fade_bottom = bottom;
		}

		/// <summary>
		/// One line of title for each string; size is the height of a line, relative to the
		/// graph's height.
		/// </summary>
		public void
		TitleText(string[] lines, float size)
		{
			title_lines = lines;
			title_size = size;
		}

		/// <summary>
		/// Adds a series over the columns from to to. A series of style 3 is a line drawn over
		/// the areas; any other is an area from zero up to its values, and its style is its
		/// depth: a higher style lies behind a lower one, and of two with the same style the one
		/// added later lies behind.
		/// </summary>
		public void
		DataAdd(string name, int from, int to, Color the_color, int style)
		{
			Series s = new Series();
			s.Name = name;
			s.From = from;
			s.To = to;
			s.TheColor = the_color;
			s.Style = style;
			s.Value = new double[Math.Max(0, to - from + 1)];
			series_list.Add(s);
		}

		/// <summary>
		/// A column outside the series' range, or a series never added, is ignored.
		/// </summary>
		public void
		SetValue(string name, int column, double value)
		{
			foreach (Series s in series_list)
			{
				if (s.Name == name && column >= s.From && column <= s.To)
				{
					s.Value[column - s.From] = value;
				}
			}
		}

		/// <summary>
		/// The columns run from the first series start to the last series end, labelled at
		/// every multiple of a step of 1, 2 or 5 times a power of ten that leaves at most ten
		/// labels: 46 to 65 is labelled at every even column, 66 to 90 at every fifth.
		/// </summary>
		public void
		AutoColumn()
		{
			column_from = int.MaxValue;
			column_to = int.MinValue;
			foreach (Series s in series_list)
			{
				column_from = Math.Min(column_from, s.From);
				column_to = Math.Max(column_to, s.To);
			}
			if (series_list.Count == 0)
			{
				column_from = 0;
				column_to = -1;
			}
			column_step = (int)Math.Max(1, NiceStep((column_to - column_from + 1) / 10.0));
		}

		/// <summary>
		/// The rows run from zero to the largest value, rounded up to a step of 1, 2 or 5 times
		/// a power of ten that gives at most five steps: 0 to 86,000 has a step of 20,000 and
		/// a top of 100,000.
		/// </summary>
		public void
		AutoRow()
		{
			double top = 0;
			foreach (Series s in series_list)
			{
				foreach (double v in s.Value)
				{
					top = Math.Max(top, v);
				}
			}
			row_step = top > 0 ? NiceStep(top / 5) : 0;
			row_max = top > 0 ? Math.Ceiling(top / row_step) * row_step : 0;
		}

		/// <summary>
		/// Draws the graph to fill MyRect.
		/// </summary>
		public void
		Render(Graphics MyGraphics, Rectangle MyRect)
		{
			if (MyRect.Width > 0 && MyRect.Height > 0)
			{
				ChartList chart = MakeChart((float)MyRect.Width / MyRect.Height);
				chart.Render(ColorOfBase, MyGraphics, MyRect);
				chart.Clear();
			}
		}

		/// <summary>
		/// Writes the graph, its data and settings, as markup.
		/// </summary>
		public void
		FileOut(string file_name)
		{
			XmlDocument doc = new XmlDocument();
			XmlElement e = doc.CreateElement("Graph");
			doc.AppendChild(e);
			e.SetAttribute("Name", Name);
			e.SetAttribute("Layout", Layout);
			e.SetAttribute("Base", MyConvert.ToString(ColorOfBase.ToArgb()));
			e.SetAttribute("Mask", MyConvert.ToString(ColorOfMask.ToArgb()));
			e.SetAttribute("Label", MyConvert.ToString(ColorOfLabel.ToArgb()));
			e.SetAttribute("Legend", MyConvert.ToString(ColorOfLegend.ToArgb()));
			e.SetAttribute("Title", MyConvert.ToString(ColorOfTitle.ToArgb()));
			if (!fade_top.IsEmpty)
			{
				e.SetAttribute("FadeTop", MyConvert.ToString(fade_top.ToArgb()));
				e.SetAttribute("FadeBottom", MyConvert.ToString(fade_bottom.ToArgb()));
			}
			e.SetAttribute("TitleSize", MyConvert.ToString(title_size));
			e.SetAttribute("Columns", MyConvert.ToString(column_from) + "," + MyConvert.ToString(column_to) + "," + MyConvert.ToString(column_step));
			e.SetAttribute("Rows", ToText(row_step) + "," + ToText(row_max));
			foreach (string line in title_lines)
			{
				AddText(e, "TitleLine", line);
			}
			AddText(e, "Description", Description);
			foreach (Series s in series_list)
			{
				string[] text = new string[s.Value.Length];
				for (int i = 0; i < text.Length; i++)
				{
					text[i] = ToText(s.Value[i]);
				}
				XmlElement e_series = AddText(e, "Series", string.Join(" ", text));
				e_series.SetAttribute("Name", s.Name);
				e_series.SetAttribute("From", MyConvert.ToString(s.From));
				e_series.SetAttribute("To", MyConvert.ToString(s.To));
				e_series.SetAttribute("Color", MyConvert.ToString(s.TheColor.ToArgb()));
				e_series.SetAttribute("Style", MyConvert.ToString(s.Style));
			}
			// Line ends are written as entities so a description's \r\n reads back unchanged.
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = true;
			settings.NewLineHandling = NewLineHandling.Entitize;
			using (XmlWriter writer = XmlWriter.Create(file_name, settings))
			{
				doc.Save(writer);
			}
		}

		/// <summary>
		/// Reads a graph written by FileOut; throws when the file is missing or not a graph.
		/// </summary>
		public void
		FileIn(string file_name)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(file_name);
			XmlElement e = doc.DocumentElement;
			if (e.Name != "Graph")
			{
				throw (new Exception("Not a graph: " + file_name));
			}
			Reset();
			Name = e.GetAttribute("Name");
			Layout = e.GetAttribute("Layout");
			ColorOfBase = ToColor(e, "Base");
			ColorOfMask = ToColor(e, "Mask");
			ColorOfLabel = ToColor(e, "Label");
			ColorOfLegend = ToColor(e, "Legend");
			ColorOfTitle = ToColor(e, "Title");
			if (e.HasAttribute("FadeTop"))
			{
				BackdropFade(ToColor(e, "FadeTop"), ToColor(e, "FadeBottom"));
			}
			string[] columns = e.GetAttribute("Columns").Split(',');
			string[] rows = e.GetAttribute("Rows").Split(',');
			column_from = MyConvert.ToInt32(columns[0]);
			column_to = MyConvert.ToInt32(columns[1]);
			column_step = MyConvert.ToInt32(columns[2]);
			row_step = ToDouble(rows[0]);
			row_max = ToDouble(rows[1]);
			ArrayList lines = new ArrayList();
			foreach (XmlElement e_child in e.ChildNodes)
			{
				switch (e_child.Name)
				{
					case "TitleLine":
						lines.Add(e_child.InnerText);
						break;
					case "Description":
						Description = e_child.InnerText;
						break;
					case "Series":
						DataAdd(e_child.GetAttribute("Name"), MyConvert.ToInt32(e_child.GetAttribute("From")), MyConvert.ToInt32(e_child.GetAttribute("To")), ToColor(e_child, "Color"), MyConvert.ToInt32(e_child.GetAttribute("Style")));
						Series s = (Series)series_list[series_list.Count - 1];
						string[] text = e_child.InnerText.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
						for (int i = 0; i < text.Length && i < s.Value.Length; i++)
						{
							s.Value[i] = ToDouble(text[i]);
						}
						break;
				}
			}
			TitleText((string[])lines.ToArray(typeof(string)), MyConvert.ToSingle(e.GetAttribute("TitleSize")));
		}

		#endregion

		#region Internal Methods

		/// <summary>
		/// What lies at a relative point of the graph drawn at ratio (width over height): 1 for
		/// the title, 2 for the legend, 0 for neither.
		/// </summary>
		internal int
		Pick(PointF the_point, float ratio)
		{
			float title_height = title_lines.Length * title_size;
			if (Math.Abs(the_point.X - TitleX) < 0.25f && the_point.Y >= TitleY && the_point.Y <= TitleY + title_height)
			{
				return (1);
			}
			float legend_height = series_list.Count * LegendStep;
			if (the_point.X >= LegendX - LabelSize / ratio && the_point.X <= LegendX + 0.3f / ratio && the_point.Y >= LegendY && the_point.Y <= LegendY + legend_height)
			{
				return (2);
			}

			return (0);
		}

		#endregion

		#region Private Methods

		private ChartList
		MakeChart(float ratio)
		{
			ChartList chart = new ChartList();
			chart.Ratio = ratio;

			// The fade is drawn as bands, each reaching to the bottom so no seam shows between
			// them.
			if (!fade_top.IsEmpty)
			{
				for (int i = 0; i < 32; i++)
				{
					float f = i / 31f;
					ChartPath band = new ChartPath();
					band.TheColor = Color.FromArgb(
						(int)(fade_top.R + (fade_bottom.R - fade_top.R) * f),
						(int)(fade_top.G + (fade_bottom.G - fade_top.G) * f),
						(int)(fade_top.B + (fade_bottom.B - fade_top.B) * f));
					band.Path.AddRectangle(new RectangleF(0, i / 32f, 1, 1 - i / 32f));
					chart.Add(band);
				}
			}

			// Axes and areas are drawn once AutoColumn and AutoRow have found columns and a
			// value above zero.
			if (column_to >= column_from && row_max > 0)
			{
				PlotList label = new PlotList();
				label.TheColor = ColorOfLabel;
				label.FSize = LabelSize;
				PlotList line = new PlotList();
				line.TheColor = ColorOfBase;
				// Grid lines come first, under the areas; a blank label gives a grid line with no
				// text, and the labels are drawn after the areas.
				for (double v = 0; v <= row_max + row_step / 2; v += row_step)
				{
					line.Add(new PlotData((float)(v / row_max), " "));
					label.Add(new PlotData((float)(v / row_max), TextForm.SetReal((decimal)v, 0)));
				}
				PlotGraph.YAxis(chart, line, PlotSide.Left, true, true);
				line.Clear();
				PlotGraph.XAxis(chart, line);

				ArrayList order = new ArrayList(series_list);
				order.Reverse();
				ArrayList lines = new ArrayList();
				for (int style = MaxStyle(); style >= MinStyle(); style--)
				{
					foreach (Series s in order)
					{
						if (s.Style == style)
						{
							PlotList plot = new PlotList();
							plot.TheColor = s.TheColor;
							for (int c = column_from; c <= column_to; c++)
							{
								plot.List.Add(c >= s.From && c <= s.To ? new PlotData((float)(s.Value[c - s.From] / row_max)) : null);
							}
							if (style == LineStyle) lines.Add(plot);
							else PlotGraph.Area(chart, plot);
						}
					}
				}
				foreach (PlotList plot in lines) PlotGraph.Line(chart, plot, LineWide);

				PlotGraph.YAxis(chart, label, PlotSide.Left, false, false);
				label.Clear();
				for (int c = column_from; c <= column_to; c++)
				{
					label.Add(new PlotData(c % column_step == 0 ? TextForm.SetInteger(c) : string.Empty));
				}
				PlotGraph.XAxis(chart, label, false);
			}

			for (int i = 0; i < title_lines.Length; i++)
			{
				ChartText text = new ChartText();
				text.TheColor = ColorOfTitle;
				text.Text = title_lines[i];
				text.ThePoint = new PointF(TitleX, TitleY + i * title_size);
				text.XAlign = ChartXAlign.Center;
				text.FStyle = FontStyle.Bold;
				text.FSize = title_size;
				chart.Add(text);
			}

			for (int i = 0; i < series_list.Count; i++)
			{
				Series s = (Series)series_list[i];
				PlotList plot = new PlotList();
				plot.TheColor = s.TheColor;
				plot.FSize = LabelSize;
				PlotGraph.Legend(chart, plot, s.Name, ColorOfLegend, new PointF(LegendX, LegendY + i * LegendStep));
			}

			return (chart);
		}

		private int
		MaxStyle()
		{
			int style = int.MinValue;
			foreach (Series s in series_list) style = Math.Max(style, s.Style);
			return (style);
		}

		private int
		MinStyle()
		{
			int style = int.MaxValue;
			foreach (Series s in series_list) style = Math.Min(style, s.Style);
			return (style);
		}

		/// <summary>
		/// The smallest of 1, 2 or 5 times a power of ten that is at least value.
		/// </summary>
		static private double
		NiceStep(double value)
		{
			double power = Math.Pow(10, Math.Floor(Math.Log10(value)));
			foreach (double f in new double[] { 1, 2, 5 })
			{
				if (f * power >= value)
				{
					return (f * power);
				}
			}

			return (10 * power);
		}

		static private string
		ToText(double value)
		{
			return (value.ToString("R", CultureInfo.InvariantCulture));
		}

		static private double
		ToDouble(string text)
		{
			double result;

			return (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : 0);
		}

		static private XmlElement
		AddText(XmlElement e_root, string name, string text)
		{
			XmlElement e = e_root.OwnerDocument.CreateElement(name);
			e.AppendChild(e_root.OwnerDocument.CreateTextNode(text));
			e_root.AppendChild(e);

			return (e);
		}

		static private Color
		ToColor(XmlElement e, string name)
		{
			return (Color.FromArgb(MyConvert.ToInt32(e.GetAttribute(name))));
		}

		#endregion
	}

	#endregion
}
