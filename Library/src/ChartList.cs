using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace Library
{
	using System.Xml;

	#region Class ChartList

	/// <summary>
	/// The items of one chart in drawing order, in relative coordinates.
	/// </summary>
	public class ChartList
	{
		#region Public Constructor

		public
		ChartList()
		{
			List = new ArrayList();
			Ratio = 1.0f;
		}

		#endregion

		#region Public Accessors

		static
		public string
		Name
		{
			get { return ("Chart"); }
		}

		#endregion

		#region Public Fields

		public ArrayList List;
		/// <summary>
		/// Width over height of the surface the chart is built for. PlotGraph divides x sizes by
		/// it, so set it before adding items.
		/// </summary>
		public float Ratio;

		#endregion

		#region Public Methods

		public int
		Add(ChartItem item)
		{
			return (List.Add(item));
		}

		/// <summary>
		/// Frees every item and empties the list.
		/// </summary>
		public void
		Clear()
		{
			foreach (ChartItem item in List)
			{
				item.Free();
			}
			List.Clear();
		}

		/// <summary>
		/// Draws every item in list order onto MyRect; items without a colour take DefaultColor.
		/// </summary>
		public void
		Render
		(Color DefaultColor, Graphics MyGraphics, RectangleF MyRect)
		{
			MyGraphics.SmoothingMode = SmoothingMode.AntiAlias;
			MyGraphics.TextRenderingHint = TextRenderingHint.AntiAlias;
			foreach (ChartItem item in List)
			{
				item.Render(DefaultColor, MyGraphics, MyRect);
			}
		}

		/// <summary>
		/// Appends a Chart element holding every item to e_root and returns it.
		/// </summary>
		public XmlElement
		MarkupOut(XmlElement e_root)
		{
			XmlElement e_chart = e_root.OwnerDocument.CreateElement(Name);
			e_root.AppendChild(e_chart);
			e_chart.SetAttribute("Ratio", MyConvert.ToString(Ratio));
			foreach (ChartItem item in List)
			{
				item.MarkupOut(item.MakeElement(e_chart));
			}

			return (e_chart);
		}

		/// <summary>
		/// Replaces the items with those of a Chart element; each element name gives the item's
		/// type, and names it does not know are skipped.
		/// </summary>
		public void
		MarkupIn(XmlElement e_chart)
		{
			Clear();
			if (e_chart.HasAttribute("Ratio")) Ratio = MyConvert.ToSingle(e_chart.GetAttribute("Ratio"));
			foreach (XmlNode node in e_chart.ChildNodes)
			{
				ChartItem item = null;
				if (node.Name == ChartPath.Name) item = new ChartPath();
				else if (node.Name == ChartLine.Name) item = new ChartLine();
				else if (node.Name == ChartText.Name) item = new ChartText();
				else if (node.Name == ChartImage.Name) item = new ChartImage();

				if (item != null)
				{
					item.MarkupIn((XmlElement)node);
					List.Add(item);
				}
			}
		}

		#endregion
	}

	#endregion
}
