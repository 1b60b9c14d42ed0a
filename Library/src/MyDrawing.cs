using System;
using System.Drawing;

namespace Library
{
	#region Class MyDrawing

	/// <summary>
	/// Drawing values as text for markup, in the invariant culture.
	/// </summary>
	public class MyDrawing
	{
		/// <summary>
		/// "X,Y", such as "0.2,0.85"; ToPointF reads it back.
		/// </summary>
		static
		public string
		ToString(PointF the_point)
		{
			return (MyConvert.ToString(the_point.X) + "," + MyConvert.ToString(the_point.Y));
		}

		/// <summary>
		/// A missing or unreadable part reads as 0.
		/// </summary>
		static
		public PointF
		ToPointF(string the_text)
		{
			string[] part = the_text.Split(',');

			return (new PointF(MyConvert.ToSingle(part[0]), part.Length > 1 ? MyConvert.ToSingle(part[1]) : 0));
		}
	}

	#endregion
}
