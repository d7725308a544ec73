/*
 * Exposes an SAP GUI user area as a mapped test object with the Panel role, built on the base
 * container proxy. It reports eight scrollbar properties, each read from the vertical or
 * horizontal scrollbar object obtained through Invoke. Recorded two-entry scrollbar position
 * commands become SetVerticalScrollBar or SetHorizontalScrollBar calls. Two context-menu
 * selections are forwarded to the SAP object by method name. Any property name or recorded command
 * it does not handle goes to the base proxy, and it offers no test data types.
 */
using System;
using Interop.SAPScripting;
using Rational.Test.Ft;
using Rational.Test.Ft.Util;
using Script = Rational.Test.Ft.Script;


namespace Rational.Test.Ft.Domain.SAP
{
	/// <summary>
	/// .NET proxy for an SAPGui userarea
	/// </summary>
	public class SAPGuiUserAreaProxy : SAPGuiVContainerProxy
	{
		/// <summary>
		/// These leading-dot names are both the keys in GetProperties and the cases in GetProperty,
		/// so the two must stay in step.
		/// </summary>
		protected const string PROPERTY_VERT_POS = ".VertScrollBarPosition";
		protected const string PROPERTY_HORZ_POS = ".HorzScrollBarPosition";
		protected const string PROPERTY_VERT_MAX = ".VertScrollBarMax";
		protected const string PROPERTY_VERT_MIN = ".VertScrollBarMin";
		protected const string PROPERTY_HORZ_MAX = ".HorzScrollBarMax";
		protected const string PROPERTY_HORZ_MIN = ".HorzScrollBarMin";
		protected const string PROPERTY_VERT_PAGESIZE = ".VertScrollBarPagesize";
		protected const string PROPERTY_HORZ_PAGESIZE = ".HorzScrollBarPagesize";

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="domain"></param>
		/// <param name="channel"></param>
		/// <param name="theTestObject"></param>
		public SAPGuiUserAreaProxy(SAPTestDomainImplementation domain, IChannel channel, object theTestObject)
			: base(domain, channel, theTestObject)
		{
		}

		/// <summary>
		/// Always true, so every user area is mapped.
		/// </summary>
		public override bool ShouldBeMapped()
		{
			return true;
		}


		/// <summary>
		/// Overrides TestObject.
		/// </summary>
		public override string GetTestObjectClassName()
		{
			return "SAPGuiUserAreaTestObject";
		}


		/// <summary>
		/// Overrides TestObject.
		/// </summary>
		public override string GetRole()
		{
			return "Panel";
		}


		/// <summary>
		/// Overrides TestObject.
		/// </summary>
		/// <param name="component"></param>
		/// <param name="commandArray"></param>
		/// <returns></returns>
		public override SAPMethodInfo[] GetProxySAPEventInfo(GuiComponent component, object[] commandArray)
		{
			SAPMethodInfo[] mi = null;
			// Only a two-entry command is handled here. Entry 0's second element names the
			// scrollbar, entry 1's second element names the action, and its third element is the
			// value. For example, [.., "verticalScrollbar"] and [.., "position", 12] give
			// SetVerticalScrollBar(Position(12)).
			if (commandArray.Length == 2)
			{
				object[] item = commandArray[0] as object[];
				object[] item2 = commandArray[1] as object[];

				// This is a Verticalscrollbar
				if (item[1].Equals("verticalScrollbar"))
				{
					// This is a position action
					if (item2[1].Equals("position"))
					{
						mi = new SAPMethodInfo[1];
						mi[0].method = "SetVerticalScrollBar";
						mi[0].args = new object[1];
						// The position is parsed from the value's text with int.Parse, so
						// non-integer text throws FormatException.
						mi[0].args[0] = new Script.Position(int.Parse(item2[2].ToString()));
						mi[0].component = component;
					}
				}
					// This is a horizontalscrollbar
				else if (item[1].Equals("horizontalScrollbar"))
				{
					// This is a position action
					if (item2[1].Equals("position"))
					{
						mi = new SAPMethodInfo[1];
						mi[0].method = "SetHorizontalScrollBar";
						mi[0].args = new object[1];
						mi[0].args[0] = new Script.Position(int.Parse(item2[2].ToString()));
						mi[0].component = component;
					}
				}
			}

			// The result is still null for any other entry count, scrollbar name or action, and
			// then the base proxy interprets the command.
			if (mi == null)
			{
				mi = base.GetProxySAPEventInfo(component, commandArray);
			}

			return mi;
		}

		/// <summary>
		/// Overrides TestObject
		/// </summary>
		/// <returns></returns>
		public override System.Collections.Hashtable GetProperties()
		{
			System.Collections.Hashtable table = base.GetProperties();

			// Hashtable.Add throws ArgumentException if the base table already holds one of these
			// keys.
			table.Add(PROPERTY_VERT_POS, GetPropertyInternal(PROPERTY_VERT_POS));
			table.Add(PROPERTY_HORZ_POS, GetPropertyInternal(PROPERTY_HORZ_POS));
			table.Add(PROPERTY_VERT_MAX, GetPropertyInternal(PROPERTY_VERT_MAX));
			table.Add(PROPERTY_VERT_MIN, GetPropertyInternal(PROPERTY_VERT_MIN));
			table.Add(PROPERTY_HORZ_MAX, GetPropertyInternal(PROPERTY_HORZ_MAX));
			table.Add(PROPERTY_HORZ_MIN, GetPropertyInternal(PROPERTY_HORZ_MIN));
			table.Add(PROPERTY_VERT_PAGESIZE, GetPropertyInternal(PROPERTY_VERT_PAGESIZE));
			table.Add(PROPERTY_HORZ_PAGESIZE, GetPropertyInternal(PROPERTY_HORZ_PAGESIZE));

			return table;
		}


		/// <summary>
		/// The scrollbar properties are the position, bounds and page size of the user area's
		/// scrollbars, as the table control reads its own; the other names go to the base proxy.
		/// </summary>
		public override object GetProperty(string propertyName)
		{
			// Every case fetches the scrollbar afresh through ScrollBar, so each read reflects the
			// current state of the SAP control.
			switch (propertyName)
			{
				case PROPERTY_VERT_POS:
					return ScrollBar(true).Position;
				case PROPERTY_HORZ_POS:
					return ScrollBar(false).Position;
				case PROPERTY_VERT_MAX:
					return ScrollBar(true).Maximum;
				case PROPERTY_VERT_MIN:
					return ScrollBar(true).Minimum;
				case PROPERTY_HORZ_MAX:
					return ScrollBar(false).Maximum;
				case PROPERTY_HORZ_MIN:
					return ScrollBar(false).Minimum;
				case PROPERTY_VERT_PAGESIZE:
					return ScrollBar(true).PageSize;
				case PROPERTY_HORZ_PAGESIZE:
					return ScrollBar(false).PageSize;
				default:
					return base.GetProperty(propertyName);
			}
		}

		private GuiScrollbar ScrollBar(bool vertical)
		{
			// The scrollbar is requested by the name of its property getter, and the result is
			// cast to GuiScrollbar.
			return (GuiScrollbar)Invoke(vertical ? "get_VerticalScrollbar" : "get_HorizontalScrollbar");
		}

		/// <summary>
		/// Overrides TestObject.
		/// </summary>
		/// <returns></returns>
		public override System.Collections.Hashtable GetTestDataTypes()
		{
			// This returns null rather than an empty table, so the user area declares no test data
			// types.
			return null;
		}

		public void SelectContextMenuItem(string functionCode)
		{
			// The function code is the only argument passed to the SAP method of the same name.
			// The same pattern forwards a position description in SelectContextMenuItemByPosition.
			Invoke("SelectContextMenuItem", null, new object[] { functionCode });
		}

		public void SelectContextMenuItemByPosition(string positionDescription)
		{
			Invoke("SelectContextMenuItemByPosition", null, new object[] { positionDescription });
		}
	}
}
