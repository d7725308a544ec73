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
	/// Script-side wrapper for an SAP GUI top-level window. Calls are forwarded by name and
	/// signature string, mostly with the GUI delay applied.
	/// </summary>
	public class SAPTopLevelTestObject: TopLevelTestObject
	{
		#region Construction
		public SAPTopLevelTestObject (SpyMappedTestObject mappedObject) : base(mappedObject) 
		{
		}

		public SAPTopLevelTestObject (SpyMappedTestObject mappedObject, 
			TestObject anchor) : base(mappedObject, anchor) 
		{
		}

		public SAPTopLevelTestObject (SpyMappedTestObject mappedObject, 
			TestObject anchor, 
			long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags) 
		{
		}

		public SAPTopLevelTestObject (TestObject obj): base(obj) 
		{
		}

		public SAPTopLevelTestObject (TestObjectReference obj) : base(obj) 
		{
		}
		#endregion

		#region various execution methods
		/**
		 * Calls the specified method on the underlying GuiTestObject.
		 * @param method name of the method to call.
		 * @return the return value from the method.
		 * @see Object#toString()
		 */
		public override object Invoke(String method) 
		{
			// Forwards to the proxy's Invoke, so the named method runs on the proxy side and not
			// here.
			return InvokeProxyWithGuiDelay("Invoke", "(L.String;)", new object[]{method});
		}

		/**
		 * Calls the specified method on the underlying GuiTestObject.
		 * @param method name of the method to call.
		 * @param methodSignature JNI signature for the method to invoke, null if none.
		 * @param args array of arguments to send to the method, null if none.
		 * @return the return value from the method.
		 */
		public override object Invoke(String method, String methodSignature, object[] args) 
		{
			// The array order must match the signature on the next line: method, signature,
			// argument array.
			object[] @params={ method, methodSignature, args };
			String methodSig="(L.String;L.String;[L.Object;)";
			return InvokeProxyWithGuiDelay("Invoke", methodSig, @params);
		}

		/// <summary>
		/// These values are sent unchanged as the vKey for SendVKey and IsVKeyAllowed. Numbering is
		/// dense from 0 to 48, then resumes at 70, so 49 to 69 have no constant.
		/// </summary>
		public const int VKEY_ENTER = 0, VKEY_F1 = 1, VKEY_F2 = 2, VKEY_F3 = 3, VKEY_F4 = 4, VKEY_F5 = 5;
		public const int VKEY_F6 = 6, VKEY_F7 = 7, VKEY_F8 = 8, VKEY_F9 = 9, VKEY_F10 = 10, VKEY_CTRL_S = 11;
		public const int VKEY_F12 = 12, VKEY_SHIFT_F1 = 13, VKEY_SHIFT_F2 = 14, VKEY_SHIFT_F3 = 15, VKEY_SHIFT_F4 = 16, VKEY_SHIFT_F5 = 17;
		public const int VKEY_SHIFT_F6 = 18, VKEY_SHIFT_F7 = 19, VKEY_SHIFT_F8 = 20, VKEY_SHIFT_F9 = 21, VKEY_SHIFT_CTRL_0 = 22, VKEY_SHIFT_F11 = 23;
		public const int VKEY_SHIFT_F12 = 24, VKEY_CTRL_F1 = 25, VKEY_CTRL_F2 = 26, VKEY_CTRL_F3 = 27, VKEY_CTRL_F4 = 28, VKEY_CTRL_F5 = 29;
		public const int VKEY_CTRL_F6 = 30, VKEY_CTRL_F7 = 31, VKEY_CTRL_F8 = 32, VKEY_CTRL_F9 = 33, VKEY_CTRL_F10 = 34, VKEY_CTRL_F11 = 35;
		public const int VKEY_CTRL_F12 = 36, VKEY_CTRL_SHIFT_F1 = 37, VKEY_CTRL_SHIFT_F2 = 38, VKEY_CTRL_SHIFT_F3 = 39, VKEY_CTRL_SHIFT_F4 = 40;
		public const int VKEY_CTRL_SHIFT_F5 = 41, VKEY_CTRL_SHIFT_F6 = 42, VKEY_CTRL_SHIFT_F7 = 43, VKEY_CTRL_SHIFT_F8 = 44, VKEY_CTRL_SHIFT_F9 = 45;
		public const int VKEY_CTRL_SHIFT_F10 = 46, VKEY_CTRL_SHIFT_F11 = 47, VKEY_CTRL_SHIFT_F12 = 48;
		public const int VKEY_CTRL_E = 70, VKEY_CTRL_F = 71, VKEY_CTRL_FSLASH = 72, VKEY_CTRL_BSLASH = 73, VKEY_CTRL_N = 74, VKEY_CTRL_O = 75, VKEY_CTRL_X = 76;
		public const int VKEY_CTRL_C = 77, VKEY_CTRL_V = 78,VKEY_CTRL_Z = 79, VKEY_CTRL_PAGEUP = 80, VKEY_PAGEUP = 81, VKEY_PAGEDOWN = 82, VKEY_CTRL_PAGEDOWN = 83;
		public const int VKEY_CTRL_G = 84, VKEY_CTRL_R = 85, VKEY_CTRL_P = 86;

		/**
		 * Resizes the user area in the SAP GUI window so that the SAP GUI window can be resized. 
		 * After calling this API replay can succeed if playbackResolution is set to match the  
		 * working screen size of the recording.  
		 * Recording will be unaffected. 
		 * The test script can record a call to this API at the beginning of each script that
		 * needs to change the GUI size during playback. 
		 * Note that this call will be recorded. 
		 * As per API specification actual size of new working pane may differ a bit from passed parameters. 
		 * @param width requested width of the user area
		 * @param height requested height of the user area
		 * @param throwOnFail is thrown if operation failed?
		 * @throws UnsupportedMethodException is thrown if operation not supported by SAP GUI accessibility library
		 */
		public void ResizeWorkingPane(int width, int height, bool throwOnFail)
		{
			// The "(IIZ)" signature requires two ints followed by a bool, in this order.
			object[] @params= { width, height, throwOnFail};
			String methodSig="(IIZ)";
			// The call is recorded like other actions, so a script replays the resize. The size
			// that is achieved may differ slightly from the size requested.
			InvokeProxyWithGuiDelay("ResizeWorkingPane", methodSig, @params);
		}

		/**
		 * Slightly misnamed, this functio checks whether a certain key is allowed to be sent through the accessibility API. 
		 * Some keys, which is specified in the following implication, are not allowed to be sent, and it considered an error to send them. 
		 * To help the user, playback will automatically assert each SendVKey command's validity before it checks for recognition. 
		 * The SAP keys checked are: EQ_KEY_F1, EQ_KEY_F2, EQ_KEY_F3, EQ_KEY_F5, EQ_KEY_F6, EQ_KEY_F7, EQ_KEY_F8, EQ_KEY_F12, EQ_KEY_CTRL_O, EQ_KEY_CTRL_F, and EQ_KEY_CTRL_G   
		 * @param vKey the vKey to test
		 * @return false if the specified vKey is an invalid key for SAPGui, meaning it will not be sent through the accessibility library.
		 */
		public bool IsVKeyAllowed(int vKey)
		{
			object[] @params= { vKey };
			String methodSig="(I)";
			// Unboxing to bool throws if the proxy answers null. Playback consults this check
			// before each SendVKey.
			return (bool)InvokeProxyWithGuiDelay("IsVKeyAllowed", methodSig, @params);
		}
 
		/**
		 * Sends the given virtual key to the SAP GUI. 
		 * @param vKey the virtual key to send
		 */
		public void SendVKey(int vKey)
		{
			object[] @params= { vKey};
			String methodSig="(I)";
			// The key code is sent without a local check. Use IsVKeyAllowed first if a disallowed
			// key must be avoided.
			InvokeProxyWithGuiDelay("SendVKey", methodSig, @params);
		}

		/**
		 * Minimizes the window, as the SAP recorder prints it.
		 */
		public void Iconify()
		{
			InvokeProxyWithGuiDelay("Minimize");
		}

		/**
		 * Moves the window to x, y on the screen and gives it that size, as the SAP recorder
		 * prints it: SAP GUI's own MoveWindow, called through the proxy's Invoke.
		 */
		public void MoveWindow(int x, int y, int width, int height)
		{
			Invoke("MoveWindow", "(IIII)", new object[] { x, y, width, height });
		}
		#endregion

		#region Special SAP methods
		/**
		 * Gets the jsapi SAP GUI application object.
		 * @return the jsapi SAP GUI application object.
		 */
		public SAPGuiApplicationTestObject GetApplication()
		{
			// A hard cast without the GUI delay. Any other returned type throws
			// InvalidCastException instead of yielding null.
			return (SAPGuiApplicationTestObject)	InvokeProxy("GetApplication");
		}

		/**
		 * Gets the jsapi SAP GUI session object for the **first** connection.
		 * @return the jsapi SAP GUI session object or null
		 */
		public SAPGuiSessionTestObject GetSession()
		{
			// A null result passes through the cast as null. A result of another type throws.
			return(SAPGuiSessionTestObject) InvokeProxy("GetSession");
		}

		/**
		 * Creates another SAP GUI session on the **first** connection.
		 */
		public void CreateSession()
		{
			// The session is created on the first connection, not necessarily on the one this
			// window belongs to.
			InvokeProxy("CreateSession");
		}

		/**
		 * Gets the jsapi SAP GUI connection object for this session.
		 * @return the jsap SAP GUI connection object or null.
		 */
		public SAPGuiConnectionTestObject GetConnection()
		{
			// A null result passes through the cast, so callers must handle null.
			return (SAPGuiConnectionTestObject)InvokeProxy("GetConnection");
		}
		#endregion

		#region child stuff
		public TestObject FindByName(String name, 
			String type) 
		{
			// Returns null when the result is not a TestObject, because "as" is used.
			return InvokeProxyWithGuiDelay("FindByName", 
				"(L.String;L.String;)", 
				new object[]{name, type}) as TestObject;
		}

		public TestObject FindById(String id, 
			bool raiseEx) 
		{
			return InvokeProxyWithGuiDelay("FindById", 
				"(L.String;Z)", 
				new object[]{id, raiseEx}) as TestObject;
		}

		public TestObject FindByNameEx(String name, 
			long type) 
		{
			return InvokeProxyWithGuiDelay("FindByNameEx", 
				"(L.String;J)", 
				new object[]{name, type}) as TestObject;
		}

		public TestObject[] FindAllByName(String name,
			String type) 
		{
			// Callers always get an array. A non-array or null proxy result becomes an empty one.
			TestObject[] retval=new TestObject[0];
			object o=InvokeProxyWithGuiDelay("FindAllByName", 
				"(L.String;L.String;)", 
				new object[]{name, type});
			if(o is TestObject[])
			{
				retval=(TestObject[])o;
			}
			return retval;
		}

		public TestObject[] FindAllByNameEx(String name,
			long type) 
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
			// Uses InvokeProxy without the GUI delay that the neighbouring lookups apply.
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

		public bool Visualize(bool on, 
			String innerObject) 
		{
			// Unboxing throws if the proxy returns null or a non-bool value.
			return (bool)InvokeProxyWithGuiDelay("Visualize", 
				"(ZL.String;)", 
				new object[]{on, innerObject});
		}
		#endregion
	}
}
