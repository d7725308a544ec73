using System;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Object.Map;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Value;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Script;

namespace Rational.Test.Ft.Object.Interfaces.SAP
{
	/// <summary>
	/// Script-side wrapper for an SAP GUI user area. Every member forwards by name and signature
	/// string to the proxy, so the name and signature must match a proxy method exactly or the call
	/// fails at run time.
	/// </summary>
	public class SAPGuiUserAreaTestObject : GuiTestObject
	{
		public SAPGuiUserAreaTestObject(SpyMappedTestObject mappedObject) 
			: base(mappedObject)
		{
		}

		public SAPGuiUserAreaTestObject(SpyMappedTestObject mappedObject, 
			TestObject anchor)
			: base(mappedObject, anchor)
		{
		}

		public SAPGuiUserAreaTestObject(SpyMappedTestObject mappedObject, 
			TestObject anchor, 
			long scriptCommandFlags)
			: base(mappedObject, anchor, scriptCommandFlags)
		{
		}

		public SAPGuiUserAreaTestObject(TestObject obj) 
			: base(obj)
		{
		}

		public SAPGuiUserAreaTestObject(TestObjectReference obj) 
			: base(obj)
		{
		}

		public override object Invoke(String method) 
		{
			// The signature string describes the argument array that follows. Its order and types
			// must stay in step with that array.
			return InvokeProxyWithGuiDelay("Invoke", 
				"(L.String;)", 
				new object[]{method});
		}

		/// <summary>
		/// The three arguments travel as one array. A null methodSignature or args is passed on as
		/// is, not replaced.
		/// </summary>
		public override object Invoke(String method, String methodSignature, object[] args) 
		{
			return InvokeProxyWithGuiDelay("Invoke", 
				"(L.String;L.String;[L.Object;)", 
				new object[]{method, methodSignature, args});
		}

		/**
		 * Selects the given item in the currnet context menu.<br>
		 * This operation interacts with the user to handle the registration proccess.
		 * It will be used to automaticaly record the function code the first time the neccessary.
		 * @param functionCode function code defined in the menu item
		 */
		public void SelectContextMenuItem(String functionCode) 
		{
			// The script-side name and the proxy method name are the same here, unlike
			// SelectContextMenuByPosition.
			InvokeProxyWithGuiDelay("SelectContextMenuItem", 
				"(L.String;)", 
				new object[]{functionCode});
		}

		/**
		 * Selects the given item in the current context menu.<br>
		 * This operation interacts with the user to handle the registration proccess.
		 * It will be used to automaticaly record the function code the first time the neccessary.
		 * @param positionDesc the position description of the context menu item.
		 */
		public void SelectContextMenuByPosition(string positionDesc) 
		{
			// The proxy method is "SelectContextMenuItemByPosition", which is not the name of this
			// method. Renaming either side breaks the link.
			InvokeProxyWithGuiDelay("SelectContextMenuItemByPosition", 
				"(L.String;)",
				new object[]{positionDesc});
		}

		public TestObject FindByName(String name, String type) 
		{
			// Returns null when the proxy result is not a TestObject, because "as" is used instead
			// of a cast.
			return InvokeProxyWithGuiDelay("FindByName", 
				"(L.String;L.String;)", 
				new object[]{name, type}) as TestObject;
		}

		public TestObject FindById(String id, bool raiseEx) 
		{
			// The "Z" in the signature marks the bool, and its position must match raiseEx in the
			// array.
			return InvokeProxyWithGuiDelay("FindById", 
				"(L.String;Z)", 
				new object[]{id, raiseEx}) as TestObject;
		}

		public TestObject FindByNameEx(String name, long type) 
		{
			// The "J" in the signature marks a long. Passing an int here would not match it.
			return InvokeProxyWithGuiDelay("FindByNameEx", 
				"(L.String;J)", 
				new object[]{name, type}) as TestObject;
		}

		public TestObject[] FindAllByName(String name, String type) 
		{
			// Starts as an empty array so callers never receive null, even when the proxy returns
			// nothing or a different type.
			TestObject[] retval=new TestObject[0];
			object o=InvokeProxyWithGuiDelay("FindAllByName", 
				"(L.String;L.String;)", 
				new object[]{name, type});
			// Any result that is not a TestObject[], including null, is discarded in favour of the
			// empty array.
			if(o is TestObject[])
			{
				retval=(TestObject[])o;
			}
			return retval;
		}

		public TestObject[] FindAllByNameEx(String name, long type) 
		{
			// Same empty-array fallback as FindAllByName.
			TestObject[] retval=new TestObject[0];
			object o=InvokeProxyWithGuiDelay("FindAllByNameEx", 
				"(L.String;J)", 
				new object[]{name, type});
			if(o is TestObject[])
			{
				retval=(TestObject[])o;
			}
			return retval;
		}

		/**
		 * Finds the target object that has the specified text as label.
		 * @param Text the text of the label to find
		 * @param Type the type of GuiTestObject to find
		 * @return the first object in the container which has a label with the 
		 *   specified text. 
		 */
		public virtual TestObject FindByLabel(String Text, String Type)
		{
			object[] @params=new object[] {Text, Type};
			String methodSig="(L.String;L.String;)";
			// Uses InvokeProxy without the GUI delay that the other lookups apply.
			return InvokeProxy("FindByLabel", methodSig, @params) as TestObject;
		}

		/**
		 * Sets the position of the vertical scroll box in the scrollable test object. If the 
		 * specified position is beyond the beginning or end of the scrollable test object, 
		 * the scroll thumb is positioned in the first or last line, respectively.
		 * @param pos the position of the vertical scroll thumb (Integer).  
		 */
		public virtual void SetVerticalScrollBar(Rational.Test.Ft.Script.Position pos)
		{
			InvokeProxyWithGuiDelay("SetVerticalScrollBar", 
				"(L.script.Position;)", 
				new object[]{pos});
		}

		/**
		 * sets the position of the horizontal scroll box in the scrollable test object. If the 
		 * specified position is beyond the beginning or end of the scrollable test object, 
		 * the scroll thumb is positioned in the first or last column, respectively.  
		 * @param pos the position of the horizontal scroll thumb (Integer).
		 */
		public virtual void SetHorizontalScrollBar(Rational.Test.Ft.Script.Position pos)
		{
			InvokeProxyWithGuiDelay("SetHorizontalScrollBar", 
				"(L.script.Position;)", 
				new object[]{pos});
		}

		/**
		 * Will cause the SAP GUI top level window to gain focus.
		 */
		public virtual void SetFocus()
		{
			InvokeProxyWithGuiDelay("SetFocus");
		}

		public TestObject[] DumpState(String innerObject) 
		{
			// This is a hard cast, unlike the finders. A null or non-array result makes it throw
			// instead of returning empty.
			return (TestObject[])InvokeProxyWithGuiDelay("DumpState", 
				"(L.String;)", 
				new object[]{innerObject});
		}

		public bool Visualize(bool on, 
			String innerObject) 
		{
			// Unboxing to bool throws if the proxy returns null or a non-bool.
			return (bool)InvokeProxyWithGuiDelay("Visualize", 
				"(ZL.String;)", 
				new object[]{on, innerObject});
		}
	}
}
