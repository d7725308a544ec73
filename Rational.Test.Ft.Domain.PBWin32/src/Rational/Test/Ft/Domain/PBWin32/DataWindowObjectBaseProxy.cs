/*
 * Gives the test framework access to one object inside a PowerBuilder DataWindow. It answers
 * property, recognition and geometry queries mostly by sending "name.attribute" strings to
 * PBUtils.Describe against the DataWindow handle. The four-argument constructor stores the
 * DataWindowObject and window handle and registers the object's name for recognition.
 * GetTargetObjectName reads that name back for GetProperties and GetScreenRectangle. The
 * three-argument constructor leaves dwo null and hWnd zero, and initializes neither the native
 * layer nor any recognition property.
 */
using System;
using System.Collections;
using System.Drawing;
using Rational.Test.Ft.Domain.Pdf;
using Rational.Test.Ft.Util;
namespace Rational.Test.Ft.Domain.PBWin32
{
	/// <summary>
	/// DataWindowObjectBaseProxy is the proxy class to communicate with PowerBuilder DataWindow control
	/// Provides the base implementation
	/// </summary>

	public class DataWindowObjectBaseProxy : MappableProxy
	{
		/// <summary>
		/// The object this proxy stands for; its Handle and Name are used to build every Describe
		/// query below.
		/// </summary>
		protected DataWindowObject dwo = null;
		/// <summary>
		/// Window handle of the test object, passed to RefreshAll before hit-testing children.
		/// </summary>
		protected IntPtr hWnd = IntPtr.Zero;
		private static FtDebug debug = new FtDebug("DWObjectBaseProxy");

		protected const string PROPERTY_VALUE		= "value";
		protected const string PROPERTY_TEXT		= "text";

		public DataWindowObjectBaseProxy (PdfTestDomainImplementation theDomain, IChannel theChannel, IWinControl theTestObject)
			: base (theDomain, theChannel, theTestObject)
		{
			if (FtDebug.DEBUG) 
				debug.Debug ("Default Construct");
		}

		public override string GetTestObjectClassName()
		{
			return ("GuiSubitemTestObject");
		}

		public DataWindowObjectBaseProxy (PdfTestDomainImplementation theDomain, IChannel theChannel, IWinControl theTestObject, DataWindowObject dwo)
			: base (theDomain, theChannel, theTestObject)
		{
			// Runs before any Describe call made by this proxy.
			PBUtils.InitializePBNative ();
			if (FtDebug.DEBUG) 
				debug.Debug ("TestObject = " + theTestObject);

			this.dwo = dwo;
			hWnd = theTestObject.HWND;

			// Weight 100 matches what GetRecognitionPropertyWeight returns for ".name".
			AddRecognitionProperty (PropertyNames.PROPERTY_NAME, dwo.Name, 100);

		}

		public string GetTargetObjectName ()
		{
			if (FtDebug.DEBUG)
				debug.Debug ("GetTargetObjectName");
			// Stays null when no ".name" entry with a non-null value exists; the first match ends
			// the scan.
			string targetName = null;
			Hashtable tbl = GetRecognitionProperties();
			IDictionaryEnumerator iter = tbl.GetEnumerator ();
			while (iter.MoveNext ())
			{
				DictionaryEntry entry = iter.Entry;
				if ((entry.Key != null) &&	(".name".Equals (entry.Key.ToString())) && (entry.Value != null))
				{
					targetName = entry.Value.ToString ();
					break;
				}
			}
			return targetName;
		}

		/// <summary>
		/// For the given name retrieve the property value
		/// </summary>
		/// <param name="propertyName">Name of the property</param>
		/// <returns>Value of the property</returns>
		public override object GetProperty (string propertyName)
		{
			debug.Debug ("GetProperty " + propertyName);
			object retVal = null;
			// These keys are served by the base class; every name other than these and ".hasFocus"
			// goes to Describe as name plus "." plus the property, e.g. "cb_ok" and "X" give
			// "cb_ok.X".
			if (propertyName.Equals(".class") || propertyName.Equals(".role") || 
				propertyName.Equals(".classIndex") || propertyName.Equals(".name")
				|| propertyName.Equals(".editstyle"))
			{
				retVal = base.GetProperty(propertyName);
			}
				// 22-dec-05, checking for hasfocus property.
			else if (propertyName.Equals(".hasFocus"))
			{
				// Returned as a lowercase string, "true" or "false", not as a bool.
				return (new DataWindowItem (dwo)).HasFocus.ToString ().ToLower();
			}
			else
			{
				retVal = PBUtils.Describe (dwo.Handle, dwo.Name + "." + propertyName);
			}
			return retVal;
		}

		/// <summary>
		/// Retrieves the "useful" properties of this object in a hashtable.
		/// </summary>
		/// <returns>a hashtable containing the the useful properties for this object.</returns>

		public override Hashtable GetProperties ()
		{
			string targetObjectPropName = GetTargetObjectName ();
			if (FtDebug.DEBUG)
				debug.Debug ("Target name = " + GetTargetObjectName ());

			Hashtable props = base.GetProperties ();
			if (FtDebug.DEBUG)
				debug.Debug ("getProperties for object name " + dwo.Name + 
				" Should we take the default props from windomain ?");
			// The base entries are discarded, so the table holds only Describe-reported attributes
			// plus ".hasFocus".
			props.Clear ();

			string attrnames = PBUtils.Describe (dwo.Handle,
				targetObjectPropName + ".Attributes" );
			// Describe returns the attribute names tab-separated; each is looked up through
			// GetProperty, and values "?" or "!" are left out.
			string[] splitArr = attrnames.Split('\t');
			for (int i = 0; i < splitArr.Length; i++) 
			{
				string valStr = GetProperty (splitArr [i]).ToString ();
				if (! (valStr.Equals ("?") || valStr.Equals ("!")) )
					props.Add (splitArr [i], valStr); 
			}
			props.Add (".hasFocus", GetProperty (".hasFocus"));
			return props;
		}

		public bool IsEnabled ()
		{
			debug.Debug ("IsEnabled " + dwo.Name);
			return true;
		}


		public override string GetDescriptiveName ()
		{
			// Falls back to the base name only when the ".name" lookup yields null.
			String str = (String)GetProperty (".name");
			if (str == null)
				str = base.GetDescriptiveName ();
			return str;
		}


		/// <summary>
		/// Return the GUI object that is located at the specified point.
		/// </summary>
		/// <param name="pt">Point at which to test</param>
		/// <returns>The object that is located at the point.</returns>

		public override object GetChildAtPoint (Point pt)
		{
			if (FtDebug.DEBUG)
				debug.Debug ("GetChildAtPoint");
			// Refreshes the DataWindow's object data before the base class searches for a child at
			// the point.
			this.dwo.RefreshAll (this.hWnd);
			return base.GetChildAtPoint (pt);
		}

		public override ProxyTestObject GetMappableParent ()
		{
			ProxyTestObject parentObj = domain.GetProxy (theTestObject.Parent, channel);
			if (FtDebug.DEBUG)
				debug.Debug ("Mappable Parent = " + parentObj.GetObjectClassName () + 
					string.Format (" dwo name = {0} style = {1}", dwo.Name, dwo.EditStyle) + " obj = " + theTestObject);
			return parentObj;
		}

		// This method is added because we need to log this action.
		public override bool HasAddedRecognitionProperties ()
		{
			if(FtDebug.DEBUG)
				debug.Debug ("HasAddedRecognitionProperties ");
			// Always reports that recognition properties were added.
			return true;
		}

		public override System.Collections.Hashtable  GetRecognitionProperties()
		{		
			Hashtable retVal = base.GetRecognitionProperties ();
			if (dwo.IsColumnControl) 
			{
				if (FtDebug.DEBUG)
					debug.Debug ("ColumnControlFound.. Add .editstyle property");
				// Only column controls carry ".editstyle", weighted 75 below.
				retVal.Add (".editstyle", dwo.EditStyleName);
			}
			return retVal ;
		}

		public override int GetRecognitionPropertyWeight(string propertyName)
		{
			if (propertyName.Equals(".editstyle"))
				return 75;
			else if(propertyName.Equals(".name"))
				return 100;
			else	
				return base.GetRecognitionPropertyWeight(propertyName);
		}

		public override bool IsPointInObject (Point pt)
		{
			// On failure GetScreenRectangle returns an empty rectangle, which contains no point.
			return GetScreenRectangle ().Contains (pt);
		}

		public override Rectangle GetScreenRectangle ()
		{
			string targetObjPropName = GetTargetObjectName ();
			string ctrlType = PBUtils.Describe (dwo.Handle, targetObjPropName + ".Type");
			string pbUnitSelString = PBUtils.Describe (dwo.Handle, "DataWindow.Units");
			// Parsed outside the try, so a non-numeric Units reply throws out of this method.
			int pbUnitSel = System.Convert.ToInt32 (pbUnitSelString);
			Rectangle retVal = new Rectangle ();
			string props = targetObjPropName;
			try 
			{
				// One Describe call fetches the four values; the reply is split on newlines in the
				// order X, Y, width, height.
				props =
					targetObjPropName + ".X " +
					targetObjPropName + ".Y " +
					targetObjPropName + ".width " +
					targetObjPropName + ".height ";

				string rectStr = PBUtils.Describe (dwo.Handle, props);
				string[] s = rectStr.Split ('\n');

				//22-jan-06, calculate the header height
				int headerHt = 0;
				try
				{
					string bands = PBUtils.Describe (dwo.Handle, "DataWindow.Bands");
					DataWindowControl dwc = new DataWindowControl ();
					headerHt = dwc.getHeaderHeight (dwo.Handle, bands);
				}
				catch (Exception e)
				{
					if (FtDebug.DEBUG)
						debug.Debug ("Could not get the header height:" + e.Message);
					// Without a header height the rectangle starts at the object's own Y.
					headerHt = 0;
				}

				int l = System.Convert.ToInt32 (s [0]);
				int t = (System.Convert.ToInt32 (s [1])) + headerHt; // added header height
				int wd = System.Convert.ToInt32 (s [2]);
				int ht = System.Convert.ToInt32 (s [3]);
				// Right and bottom edges are computed in DataWindow units and then converted, so
				// width and height come from converted edges plus 2; e.g. edges converting to 3
				// and 20 give width 19.
				int r = l + wd;
				int b = t + ht;

				l = PBUtils.UnitsToPixels (l, PBUnitAxis.X, pbUnitSel);
				t = PBUtils.UnitsToPixels (t, PBUnitAxis.Y, pbUnitSel);
				r = PBUtils.UnitsToPixels (r, PBUnitAxis.X, pbUnitSel);
				b = PBUtils.UnitsToPixels (b, PBUnitAxis.Y, pbUnitSel);
				wd = r - l + 2;
				ht = b - t + 2;

				Point pt = new Point (l, t);
				// Converts the top-left corner from DataWindow client coordinates to screen
				// coordinates.
				NativeMethods.ClientToScreen (dwo.Handle, ref pt);
				Rectangle tmpRect = new Rectangle (pt.X, pt.Y, wd, ht);

				if (FtDebug.DEBUG)
					debug.Debug ("target rect = " + tmpRect);

				return tmpRect;
			}
			catch (System.Exception e)
			{
				if (FtDebug.DEBUG)
					debug.Debug ("mz PB " + string.Format ("hWnd = {0:X}", ((IntPtr) dwo.Handle).ToInt32 ()) + "Exception =  " + e.Message);
			}
			if (FtDebug.DEBUG)
				debug.Debug ("Target rectangle = " + retVal.Left + "," + retVal.Top + "," + retVal.Width + "," + retVal.Height);
			debug.Debug ("<<<<<<<<<<<<<<<<<<<<<<GetScreenRectangle");
			// Reached only after an exception, returning an all-zero rectangle.
			return retVal;
		}

	}
}
