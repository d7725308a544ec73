// Stand-in for SAP GUI Scripting: a scrollbar.
using System.Runtime.InteropServices;

namespace Interop.SAPScripting
{
	/// <summary>
	/// A scrollbar's range, page size and position; a position out of the range is refused.
	/// </summary>
	public class GuiScrollbarClass : GuiScrollbar
	{
		private int position;
		private int minimum;
		private int maximum;
		private int pageSize;

		internal GuiScrollbarClass(int minimum, int maximum, int pageSize)
		{
			this.minimum = minimum;
			this.maximum = maximum;
			this.pageSize = pageSize;
			position = minimum;
		}

		/// <summary>
		/// Reads a scrollbar attribute of session.txt: "minimum,maximum,page size".
		/// </summary>
		internal static GuiScrollbarClass Parse(string text)
		{
			string[] values = text.Split(',');
			return new GuiScrollbarClass(int.Parse(values[0].Trim()), int.Parse(values[1].Trim()), int.Parse(values[2].Trim()));
		}

		public int Position
		{
			get { return position; }
			set
			{
				if (value < minimum || value > maximum)
				{
					throw new COMException("The scrollbar position " + value + " is not between " + minimum + " and " + maximum);
				}
				position = value;
			}
		}

		public int Minimum
		{
			get { return minimum; }
		}

		public int Maximum
		{
			get { return maximum; }
		}

		public int PageSize
		{
			get { return pageSize; }
		}

		/// <summary>
		/// Sets the position, put into the range first (the scripts' SetVerticalScrollBar).
		/// </summary>
		internal void Scroll(int to)
		{
			Position = to < minimum ? minimum : to > maximum ? maximum : to;
		}
	}
}
