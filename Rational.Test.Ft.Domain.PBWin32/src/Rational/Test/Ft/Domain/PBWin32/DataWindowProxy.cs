using System.Collections;
using System.Drawing;
using Rational.Test.Ft.Domain.Pdf;
using Rational.Test.Ft.Script;

namespace Rational.Test.Ft.Domain.PBWin32
{
	/// <summary>
	/// Proxy of a PowerBuilder DataWindow control. Its cells and headers are its subitems, found
	/// and measured through DataWindowControl; the object under a point is a DataWindow item with
	/// the proxy of its edit style.
	/// </summary>
	public class DataWindowProxy : GenericProxy
	{
		public DataWindowProxy(PdfTestDomainImplementation domain, IChannel channel, IWinControl theTestControl)
			: base(domain, channel, theTestControl)
		{
		}

		public override string GetDescriptiveName()
		{
			return PBUtils.PBNGetObjectClassName(theTestObject.HWND);
		}

		/// <summary>
		/// The cell or header under the point; over blank band space, the point itself.
		/// </summary>
		protected override ArrayList GetActionArgs(Point point)
		{
			Subitem item = new DataWindowControl(theTestObject.HWND).GetObjectAtPointer(point);
			if (item == null)
				return base.GetActionArgs(point);
			ArrayList args = new ArrayList();
			args.Add(item);
			return args;
		}

		/// <summary>
		/// The centre of a cell, given by row number or by its text in that column, or of a header.
		/// </summary>
		public override Point GetScreenPoint(Subitem subitem)
		{
			DataWindowControl dwc = new DataWindowControl(theTestObject.HWND);
			if (subitem is Cell)
			{
				Row row = ((Cell)subitem).GetRow();
				string column = ((Name)((Cell)subitem).GetColumn().GetSubitem()).GetName();
				if (row.IsIndex())
					return dwc.GetPointToClickAtCell(row.GetIndex().GetIndex(), column);
				return Center(dwc.GetCellRect(((Name)row.GetSubitem()).GetName(), column));
			}
			if (subitem is Header)
				return Center(dwc.GetHeaderRect(((Name)((Header)subitem).GetHeader()).GetName()));
			return base.GetScreenPoint(subitem);
		}

		private static Point Center(Rectangle rect)
		{
			return new Point(rect.Left + rect.Width / 2, rect.Top + rect.Height / 2);
		}

		/// <summary>
		/// The proxy of the DataWindow object under the pointer, or null over blank space.
		/// </summary>
		public override object GetChildAtPoint(Point pt)
		{
			DataWindowObject dwo = new DataWindowObject(theTestObject.HWND);
			DataWindowItem item = new DataWindowItem(dwo);
			if (dwo.Name == null)
				return null;
			if (dwo.IsEditStyleCheckBox)
				return new DataWindowObjectCheckBoxProxy(domain, channel, item, dwo);
			if (dwo.IsEditStyleDropDown)
				return new DataWindowObjectDropDownProxy(domain, channel, item, dwo);
			if (dwo.IsEditStyleListBox)
				return new DataWindowObjectListBoxProxy(domain, channel, item, dwo);
			if (dwo.IsEditStyleRadioButton)
				return new DataWindowObjectRadioButtonProxy(domain, channel, item, dwo);
			if (dwo.IsColumnControl)
				return new DataWindowObjectTextProxy(domain, channel, item, dwo);
			return new DataWindowObjectGenericProxy(domain, channel, item, dwo);
		}
	}
}
