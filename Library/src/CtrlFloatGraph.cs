using System;
using System.Drawing;
using System.Windows.Forms;

namespace Library
{
	#region Class CtrlFloatGraph

	/// <summary>
	/// Shows a Graph over a plain ground. The user drags the graph's title and legend with the
	/// mouse; where they are left is the graph's Layout.
	/// </summary>
	public class CtrlFloatGraph : Control
	{
		#region Public Constructor

		public
		CtrlFloatGraph()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
			the_graph = null;
			CanRender = false;
			ColorOfBackground = SystemColors.Control;
			XAlign = GraphXAlign.Left;
			YAlign = GraphYAlign.Upper;
		}

		#endregion

		#region Public Fields

		/// <summary>
		/// True renders the graph at the control's own shape; false keeps it at 3:2, as large as
		/// fits, placed by XAlign and YAlign.
		/// </summary>
		public bool CanRender;
		public Color ColorOfBackground;
		public GraphXAlign XAlign;
		public GraphYAlign YAlign;

		#endregion

		#region Public Accessors

		private Graph the_graph;
		/// <summary>
		/// The graph shown; null shows the ground alone.
		/// </summary>
		public Graph TheGraph
		{
			get { return (the_graph); }
			set
			{
				the_graph = value;
				drag_part = 0;
				Invalidate();
			}
		}

		#endregion

		#region Private Fields

		private const float Aspect = 1.5f;
		// What is being dragged, as Graph.Pick gives it, and the last mouse place.
		private int drag_part = 0;
		private Point drag_from;

		#endregion

		#region Protected Methods

		protected override void
		OnPaint(PaintEventArgs e)
		{
			e.Graphics.Clear(ColorOfBackground);
			if (the_graph != null)
			{
				the_graph.Render(e.Graphics, GraphRect());
			}
		}

		protected override void
		OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			drag_part = Pick(e.Location);
			drag_from = e.Location;
		}

		protected override void
		OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (drag_part != 0)
			{
				Rectangle rect = GraphRect();
				float dx = (float)(e.X - drag_from.X) / rect.Width;
				float dy = (float)(e.Y - drag_from.Y) / rect.Height;
				drag_from = e.Location;
				if (drag_part == 1)
				{
					the_graph.TitleX = Clip(the_graph.TitleX + dx);
					the_graph.TitleY = Clip(the_graph.TitleY + dy);
				}
				else
				{
					the_graph.LegendX = Clip(the_graph.LegendX + dx);
					the_graph.LegendY = Clip(the_graph.LegendY + dy);
				}
				Invalidate();
			}
			Cursor = (drag_part != 0 || Pick(e.Location) != 0) ? Cursors.SizeAll : Cursors.Default;
		}

		protected override void
		OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			drag_part = 0;
		}

		#endregion

		#region Private Methods

		private Rectangle
		GraphRect()
		{
			Rectangle rect = ClientRectangle;
			if (!CanRender)
			{
				int w = Math.Min(rect.Width, (int)(rect.Height * Aspect));
				int h = Math.Min(rect.Height, (int)(rect.Width / Aspect));
				int x = 0;
				int y = 0;
				switch (XAlign)
				{
					case GraphXAlign.Center: x = (rect.Width - w) / 2; break;
					case GraphXAlign.Right: x = rect.Width - w; break;
				}
				switch (YAlign)
				{
					case GraphYAlign.Middle: y = (rect.Height - h) / 2; break;
					case GraphYAlign.Lower: y = rect.Height - h; break;
				}
				rect = new Rectangle(x, y, w, h);
			}

			return (rect);
		}

		private int
		Pick(Point the_point)
		{
			Rectangle rect = GraphRect();
			if (the_graph == null || rect.Width <= 0 || rect.Height <= 0)
			{
				return (0);
			}

			return (the_graph.Pick(new PointF((float)(the_point.X - rect.X) / rect.Width, (float)(the_point.Y - rect.Y) / rect.Height), (float)rect.Width / rect.Height));
		}

		static private float
		Clip(float value)
		{
			return (Math.Max(0, Math.Min(1, value)));
		}

		#endregion
	}

	#endregion

	#region Enum GraphXAlign

	public enum GraphXAlign
	{
		Left,
		Center,
		Right,
	}

	#endregion
	#region Enum GraphYAlign

	public enum GraphYAlign
	{
		Upper,
		Middle,
		Lower,
	}

	#endregion
}
