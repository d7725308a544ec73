using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using Point = System.Drawing.Point;
using Rational.Test.Ft;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Object.Library;
using Rational.Test.Ft.Object.Interfaces;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Sys.Graphical;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;
using Interop.SAPScripting;
using Rational.Test.Ft.Domain.SAP;

namespace Rational.Test.Ft.Domain.SAP
{
	public class SAPGuiVComponentProxy : SAPGuiComponentProxy, IGraphical 
	{
		//SAP Get/SetProperty property constants
		protected const string PROPERTY_TEXT = "Text";
		protected const string PROPERTY_TOOLTIP = "Tooltip";
		protected const string PROPERTY_CHANGEABLE = "Changeable";
		protected const string PROPERTY_MODIFIED = "Modified";
		protected const string PROPERTY_ICONNAME = "IconName";
		protected const string PROPERTY_PRIORLABEL = ".priorLabel";
		protected string PROPERTY_PRIORLABEL_VALUE = null;
		public ProxyTestObject priorCtrl = null;
		public ProxyTestObject mappedPriorCtrl = null;
		public ProxyTestObject mappedNextCtrl = null;
		public ProxyTestObject nextCtrl = null;

		//TestData Constants
		protected const string TESTDATA_TEXT = "text";
		protected readonly string TESTDATA_TEXT_DESCRIPTION = Message.Fmt("sap.vcomp.datavp_text");

		public readonly Rectangle NullRectangle = new Rectangle(0, 0, 0, 0);

		/// <summary>
		/// Each proxy wraps one GuiVComponent. The hosted object is passed in as theTestObject, and
		/// most members here cast it straight to GuiVComponent without checking its type.
		/// </summary>
		public SAPGuiVComponentProxy(SAPTestDomainImplementation d, IChannel c, object theTestObject) : base(d, c, theTestObject)
		{
		}

		#region .Net Extensions

		#region Mapped Children/Parent/Flags
		///<summary>
		/// Returns the test object class name of the underlying test object.  This need not be
		/// (and often is not) the class name of the Java component we are proxing, especially if 
		/// the test object is a proxy test object written in java.
		///</summary>
		public override string GetTestObjectClassName()
		{
			return "GuiTestObject";
		}

		/// <summary>
		/// Flag bits built here: 8 when the owning session reports Busy, otherwise 1 for not
		/// enabled and 2 for not showing. For example, a hidden, disabled control in an idle
		/// session gives 1 | 2 = 3.
		/// </summary>
		public override ScriptCommandFlags GetScriptCommandFlags()
		{
			long flags = 0;

			// The session is reachable only through the top mappable parent. When that parent is
			// missing or is not a frame window or dialog shell, the flags stay 0 and only an error
			// is logged.
			SAPGuiVComponentProxy topParent = GetTopMappableParent() as SAPGuiVComponentProxy;
			if (topParent != null)
			{
				SAPGuiSessionProxy session = null;
				// get session from top guiVComponent
				if (topParent is SAPGuiFrameWindowProxy)
				{
					session = ((SAPGuiFrameWindowProxy)topParent).GetSession();
				}
				else if (topParent is SAPGuiDialogShellProxy)
				{
					session = ((SAPGuiDialogShellProxy)topParent).GetSession();
				}
				else
				{
					debug.Error("GetScriptCommandFlags: topParent is not a GuiFrame or GuiDialogShell?!?!");
				}

				if (session != null)
				{
					// set flags
					if ((bool)session.GetProperty("Busy"))
					{
						flags |= 8L;
					}
					else
					{
						if (!IsEnabled())
						{
							flags |= 1L;
						}
						if (!IsShowing())
						{
							flags |= 2L;
						}
					}
				}
				else
				{
					debug.Error("GetScriptCommandFlags: can't get the GuiSession!");
				}
			}
			else
			{
				debug.Error("GetScriptCommandFlags: getTopParent is null or not a guiVComponent!");
			}

			return new ScriptCommandFlags(flags);
		}

		///<summary>
		/// Indicates whether a Recorder object should "map" this object, i.e. whether a region object 
		/// should be created for this object or regions should be created for its children.
		///</summary>
		public override bool ShouldBeMapped()
		{
			return true;
		}
		#endregion

		#region DescriptiveNamed
		///<summary>
		/// Returns the descriptive name of this object (used by default by the Logging service 
		/// and the Recorder).
		///
		/// Description:
		/// This method will return the test object's text property_text, and if thats not valid, then its Tooltip.
		/// As a last resort, the ClassName is returned.
		///</summary>
		public override string GetDescriptiveName()
		{
			// Fallback order is Text, then Tooltip cut at its first "(", then Name, then the
			// object class name. The result is always passed through GetIdentifier with a limit of
			// 128.
			string name = null;
			string txt = (string)GetPropertyInternal(PROPERTY_TEXT);
			string tip = (string)GetPropertyInternal(PROPERTY_TOOLTIP);

			if (txt != null && txt.Length > 0)
			{
				name = txt;
			}
			else if (tip != null && tip.Length > 0)
			{
				// attempt to trim tip to be in line with VB.
				if (tip.IndexOf("(") > 0)
				{
					tip = tip.Substring(0, tip.IndexOf("("));
				}
				tip = tip.Trim();
				name = tip;
			}
			else
			{
				string name_ = (string)GetPropertyInternal(PROPERTY_NAME);
				if (name_ != null && name_.Length > 0)
				{
					name = name_;
				}
			}
			// Without a name, the class name is used.
			if (name == null)
			{
				name = GetObjectClassName();
			}

			return ProxyUtilities.GetIdentifier(name, 128);
		}
		#endregion

		#region Get/Set Properties
		public override object GetProperty(String propertyName)
		{
			object result = null;
			switch (propertyName)
			{
				case PROPERTY_ID:
					result = GetId();
					break;
				case PROPERTY_TEXT:
					result = ((GuiVComponent) theTestObject).Text;
					break;
				case PROPERTY_TOOLTIP:
					result = ((GuiVComponent) theTestObject).Tooltip;
					break;
				case PROPERTY_CHANGEABLE:
					result = ((GuiVComponent) theTestObject).Changeable;
					break;
				case PROPERTY_MODIFIED:
					result = ((GuiVComponent) theTestObject).Modified;
					break;
				case PROPERTY_ICONNAME:
					result = ((GuiVComponent) theTestObject).IconName;
					break;
				// This case returns directly and skips ConvertProperty. When no prior label can be
				// found it throws PropertyNotFoundException, and GetRecognitionProperties catches
				// that exception to drop this one property.
				case PROPERTY_PRIORLABEL:
					string	priorLabel = GetPriorLabelProperty();
					if (priorLabel == null)
					{
						throw new PropertyNotFoundException();
					}
					else
						return priorLabel;

				default:
					result = base.GetProperty(propertyName);
					break;
			}
			// Every other value, including the base class results, goes through ConvertProperty
			// before it is returned.
			return ConvertProperty(result);
		}

		///<summary>
		/// Returns the properties of this object, including the "value properties" as defined by the 
		/// object's GetValueProperties()
		///</summary>
		public override System.Collections.Hashtable GetProperties()
		{
			// Hashtable.Add throws on a duplicate key. If the base class table already holds any
			// of these five names, this method fails.
			System.Collections.Hashtable props = base.GetProperties();

			// add the GuiVComponent base class properties.
			props.Add(PROPERTY_TEXT, GetPropertyInternal(PROPERTY_TEXT));
			props.Add(PROPERTY_TOOLTIP, GetPropertyInternal(PROPERTY_TOOLTIP));
			props.Add(PROPERTY_CHANGEABLE, GetPropertyInternal(PROPERTY_CHANGEABLE));
			props.Add(PROPERTY_MODIFIED, GetPropertyInternal(PROPERTY_MODIFIED));
			props.Add(PROPERTY_ICONNAME, GetPropertyInternal(PROPERTY_ICONNAME));
			
			return props;
		}

		///<summary>
		/// Returns a Hashtable containing the proxy's properties that you want to 
		/// capture in the rec file for recognition. 
		///
		/// Description
		/// Overloaded due to the fact that some of the properties of a SAP object
		/// are also SAP objects with no property names, discovered via the properties.
		///</summary>
		public override System.Collections.Hashtable GetRecognitionProperties()
		{
			string currentDomain = ((TestDomain) domain).GetName();
			// Lookup order is the object class name first, then each CLR base type of the wrapped
			// COM object by full name. The first table found is used; if none is found, the method
			// throws.
			System.Collections.Hashtable attributeNames = RecognitionAttributesManager.GetRecognitionAttributes(GetObjectClassName(), currentDomain);
			
			// next look for recognition attributes by base type
			if (attributeNames == null)
			{
				for (Type baseType = theTestObject.GetType().BaseType; baseType != null; baseType = baseType.BaseType)
				{
					attributeNames = RecognitionAttributesManager.GetRecognitionAttributes(baseType.FullName, currentDomain);
					if (attributeNames != null)
					{
						// found, break out of the loop
						break;
					}
				}
				// report error if nothing was found
				if (attributeNames == null)
				{
					throw new RecognitionAttributesManagerException("Recognition Attributes of class " +
						GetObjectClassName() + " are not found");
				}
			}

			// Properties are read through GetProperty, so a computed value such as .priorLabel can
			// also serve as a recognition property.
			HashtableEx recProps = new HashtableEx();
			IEnumerator recObjAttrEnum = attributeNames.Keys.GetEnumerator();
			while (recObjAttrEnum.MoveNext())
			{
				string propertyName = (string)recObjAttrEnum.Current;
                try
                {
                    recProps.Put(propertyName, GetProperty(propertyName));
                }
                catch (PropertyNotFoundException ex)
                {
                    debug.Debug("" + ex.ToString());
                }
			}
			return recProps;
		}

		///<summary>
		/// Description
		/// Overloaded due to the fact that some of the properties of a SAP object
		/// are also SAP objects with no property names, discovered via the properties.
		///</summary>
		public override int GetRecognitionPropertyWeight(string propertyName)
		{
			// see if we don't do rec on this object
			if ((propertyName == null) || (propertyName.Trim().Length == 0))
			{
				return 0;
			}

			// get the recognition properties for the current domain
			string currentDomain = ((TestDomain) domain).GetName();
			System.Collections.Hashtable recObjAttr = RecognitionAttributesManager.GetRecognitionAttributes(this.GetObjectClassName(), currentDomain);
			
			// next look for recognition attributes by base type
			if (recObjAttr == null)
			{
				for (Type baseType = theTestObject.GetType().BaseType; baseType != null; baseType = baseType.BaseType)
				{
					recObjAttr = RecognitionAttributesManager.GetRecognitionAttributes(baseType.FullName, currentDomain);
					if (recObjAttr != null)
					{
						// found, break out of the loop
						break;
					}
				}

				// report error if nothing was found
				if (recObjAttr == null)
				{
					throw new RecognitionAttributesManagerException("Unable to find the recognition properties of class" +
						this.GetObjectClassName() + propertyName + " properties weight");
				}
			}

			// get the weigth of the prop name
			String strWeight = (String) recObjAttr[propertyName];
			// The weight string is parsed with int.Parse, so a value that is not numeric throws
			// FormatException. A name missing from the table throws the manager exception.
			if ((strWeight != null) && (strWeight.Trim().Length > 0))
			{
				return int.Parse(strWeight);
			}
			throw new RecognitionAttributesManagerException("Unable to find the recognition properties for class" +
				this.GetObjectClassName() + propertyName + " properties weight");
		}

		/// <summary>
		/// Only Text can be written here. The other four GuiVComponent properties are read-only and
		/// raise PropertyAccessException. Any other name goes to the base class. A null value for
		/// Text throws on ToString.
		/// </summary>
		public override void SetProperty(string propertyName, object val)
		{
			switch(propertyName)
			{
				case PROPERTY_TEXT:
					((GuiVComponent) theTestObject).Text = val.ToString();
					break;

				case PROPERTY_TOOLTIP:
				case PROPERTY_CHANGEABLE:
				case PROPERTY_MODIFIED:
				case PROPERTY_ICONNAME:
					throw new PropertyAccessException(string.Format("{0}.{1}", GetObjectClassName(), propertyName));

				default:	
					base.SetProperty(propertyName, val);
					break;
			}
		}
		#endregion
		#region Get Mapped Parent
		///<summary>
		/// Returns the mappable parent of this, if any.
		///
		/// Description
		/// Similar to GetParent(), but returns the first parent that return true in ShouldBeMapped()
		/// method. This is because MS Windows technology allows an object to set any parent regardless of
		/// if the new parent is the actual parent of that object or not. If it is, then the child 
		/// object will not be visible to the user.
		///
		/// Description
		/// This method was overloaded due to the way SAP manages its text edit in a table control.
		/// For some reason, SAP creates a GuiVComponent as a child of the table control cell.
		/// This GuiVComponent in turn has the actual GuiComplexText object as its child.
		/// </summary>
		public override ProxyTestObject GetMappableParent()
		{
			// check cache
			if (mappedParentCtrl != null)
			{
				return mappedParentCtrl;
			}

			ProxyTestObject parent = GetParent();

			// if parent is not null AND parent is not mappable then get its parent
			if (parent != null && !parent.ShouldBeMapped ())
			{
				parent = parent.GetMappableParent();
			}

			mappedParentCtrl = parent;

			return parent;
		}

		///<summary>
		/// GetTopMappableParent
		///
		/// Description
		/// This method was overloaded due to the way SAP manages its text edit in a table control.
		/// For some reason, SAP creates a GuiVComponent as a child of the table control cell.
		/// This GuiVComponent in turn has the actual GuiComplexText object as its child.
		///</summary>
		public override ProxyTestObject GetTopMappableParent()
		{
			ProxyTestObject retVal = null;

			ProxyTestObject mappedParent = GetMappableParent();
			if (mappedParent != null)
			{
				retVal = mappedParent.GetTopMappableParent();
			}
			else if (ShouldBeMapped())
			{
				retVal = this;
			}

			return retVal;
		}
		#endregion

		#region Get Test Data
		///<summary>
		/// Returns a hashtable of types of test data supported by the object
		/// keyed off the test data type string. This string is also its description
		/// that a user would see if needed. Should include the "default" testData.
		///</summary>
		public override Hashtable GetTestDataTypes()
		{
			// Note:  On a base class you will want to calls this method
			// first to get all the super.data types and then add your own

			Hashtable TestDataTypes = base.GetTestDataTypes();

			// add text
			TestDataTypes.Add(TESTDATA_TEXT, TESTDATA_TEXT_DESCRIPTION);

			// done
			return TestDataTypes;
		}

		///<summary>
		/// Returns an ITestData instance of the type of test data given that can be 
		/// used to query the object for verification point data.
		///</summary>
		public override ITestData GetTestData(string testDataType)
		{
			ITestData testData = null;

			// text
			if (testDataType == TESTDATA_TEXT)
			{
				// Throws if the Text property is null, because ToString is called on it directly.
				// Any type other than "text" returns null.
				testData = new TestDataText(GetPropertyInternal(PROPERTY_TEXT).ToString());
			}
			// done
			return testData;
		}
		#endregion
		//SAP specific Method returns the prior Label text if available in case of a text box, check box etc...
		public string GetPriorLabelProperty()
		{
			try
			{
				// The label is computed only once. A null result after the lookup is not cached,
				// so the lookup runs again on each request.
				if(PROPERTY_PRIORLABEL_VALUE == null)
					SetPriorLabelProperty();
			}
			catch(Exception e)
			{
				debug.Debug("Exception came in GetPriorLabelProperty : " + e.ToString());
			}	
			
			return PROPERTY_PRIORLABEL_VALUE;
		}

		//SAP specific Method setting the priorCtrl and PriorLabel
		public void SetPriorLabelProperty()
		{
			try
			{
				ProxyTestObject parentCtrl = GetMappableParent();

				// If there is no mappable parent, this throws a NullReferenceException. The catch
				// block below turns that into a debug log, and the label stays null.
				ProxyTestObject[] childrenCtrls = parentCtrl.GetMappableChildren();

				for (int i=0 ; i < childrenCtrls.Length ; i++)
				{
					if (GetUniqueId().Equals(childrenCtrls[i].GetUniqueId()))
					{
						// A label directly before this control among its mappable siblings wins.
						// Inside a table control or grid view, the column title for this control's
						// id is used instead. The loop stops at this control in every case.
						if (i > 0 && childrenCtrls[i-1] is SAPGuiLabelProxy)
						{
							PROPERTY_PRIORLABEL_VALUE = (string)childrenCtrls[i-1].GetProperty(PROPERTY_TEXT);
							break;
						}
						else if (parentCtrl is SAPGuiTableControlProxy)
						{
							string param_id = GetId();
							int columnNumber = ((SAPGuiTableControlProxy) parentCtrl).GetColumnNumberFromIdProperty(param_id);
							PROPERTY_PRIORLABEL_VALUE = ((SAPGuiTableControlProxy) parentCtrl).GetColumnTitle(columnNumber);
							break;
						}
						else if (parentCtrl is SAPGuiCtrlGridViewProxy)
						{
							string param_id = GetId();
							int columnNumber = ((SAPGuiCtrlGridViewProxy) parentCtrl).GetColumnNumberFromIdProperty(param_id);
							PROPERTY_PRIORLABEL_VALUE = ((SAPGuiCtrlGridViewProxy) parentCtrl).GetColumnTitle(columnNumber);
							break;
						}
						else
							break;
					}
				}
			}
			catch(Exception e)
			{
				debug.Debug("Exception got in SetProperty() : " + e.ToString());	
			}
		}
		/// <summary>
		/// This reads only the two cached neighbour fields and never computes anything. It returns
		/// null until GetMappableChildren has filled the cache.
		/// </summary>
		private ProxyTestObject GetPriorLabelControl()
		{
			//return cached copy
			if (priorCtrl != null)
			{
				debug.Error("GetPriorLabelControl(): Making use of the cached control");
				return priorCtrl;
			}

			//return cached copy
			if (mappedPriorCtrl != null)
			{
				debug.Error("GetPriorLabelControl(): Making use of the cached control");
				return mappedPriorCtrl;
			}
			debug.Error("GetPriorLabelControl(): prior control is NULL ");
			return null;
		}
		/// <summary>
		/// Returns the id relative to the mappable parent. For example,
		/// "/app/con[0]/ses[0]/wnd[0]/usr/txtF" under a main window gives "/usr/txtF". With no
		/// parent, the text from the last "/" onward is returned, keeping the slash.
		/// </summary>
		private string GetId()
		{
			// overloaded to strip off the parent part of the ID.
			string fullID = ((GuiVComponent)theTestObject).Id;

			ProxyTestObject p = GetMappableParent();
			if (p == null)
			{
				int lastSlash = fullID.LastIndexOf("/");
				// If the index is not found, start at 0.
				lastSlash = lastSlash == -1 ? 0 : lastSlash;
				return fullID.Substring(lastSlash);
			}
			else
			{
				if (p is SAPGuiMainWindowProxy || p is SAPGuiModalWindowProxy)
				{
					// If the id contains no "wnd[", IndexOf returns -1 and Substring throws.
					int indexOfWndLeftBracket = fullID.IndexOf("wnd[");
					string trimedId = fullID.Substring(indexOfWndLeftBracket);
					int indexOfOfWndRightBracket = trimedId.IndexOf("]");
					return trimedId.Substring(indexOfOfWndRightBracket + 1);
				}
				else
				{
					string parentID = (string) p.GetProperty(PROPERTY_ID);
					// This assumes the parent id occurs inside the child id. If it does not, idx
					// is -1 and the result is an offset slice of the wrong part of the id.
					int idx = fullID.IndexOf(parentID);
					return fullID.Substring(idx + parentID.Length);
				}
			}
		}
		#endregion

		#region IGraphical
		///<summary>
		/// EnsureObjectIsVisible
		/// 
		/// Description
		/// In designer the ScrollToControlInContainer method is called, which always returns true. 
		/// So we mimic that behavior here.
		///</summary>
		public bool EnsureObjectIsVisible()
		{
			if(IsShowing())
			{
				return true;
			}
			return false;
		}

		///<summary>
		/// Here, we override only to mimic the behavior of the VB object (it seems that GuiButton::IsShowing()
		/// always returns true, irrespective of whether or not it is physically showing). 
		/// Derived classes may wish to override GetChildAtPoint to trim that object appropriately.
		///
		/// Description
		/// Overloaded due to the various inconsistencies that the SAP VB objects model employs.
		///</summary>
		///<see cref="Rational.Test.Ft.Object.ProxyTestObject.IsShowing()"/>
		public virtual bool IsShowing()
		{
			// The base class always reports showing and enabled. Subclasses override these to give
			// real state, and the click code and command flags depend on them.
			return true;
		}

		public virtual bool IsEnabled()
		{
			return true;
		}

		public virtual bool IsOpaque()
		{
			return true;
		}

		public virtual bool HasFocus()
		{
			return false;
		}
		
		///<summary>
		/// For a frame and dialog that return null from GetClippedScreenRectangle, we do the best
		/// we can:
		///		if it contains the given point, it is considered our target
		///		if not, it is not our target
		///</summary>
		public virtual bool IsPointInObject(Point pt)
		{
			bool RetVal = false;
			if (this.IsShowing()) 
			{
				RetVal = GetScreenRectangle().Contains(pt);
			}
			return RetVal;
		}

		///<summary>
		/// Returns the child (if any) within this control that contains the 
		/// given point.
		///
		/// Description
		/// This is overridden so we can use the non-SAP methodology for finding 
		/// an item at a point. This is due to the recent SAP methodolog being
		/// unreliable.
		///</summary>
		public virtual object GetChildAtPoint(Point pt)
		{
			ProxyTestObject retVal = null;

			SAPGuiSessionProxy session =null;
			ProxyTestObject topParent = GetTopMappableParent();
			if (topParent is SAPGuiFrameWindowProxy)
			{
				session = ((SAPGuiFrameWindowProxy)topParent).GetSession();
			}
			else if (topParent is SAPGuiDialogShellProxy)
			{
				session = ((SAPGuiDialogShellProxy)topParent).GetSession();
			}
			else
			{
				debug.Error("Problem getting topParent in GetChildAtPoint");
			}

			// look for a menu to be "at" this point.
			if (session != null)
			{
				try
				{
					// Menus are hit-tested first through the native window under the point. Only
					// when that finds nothing does the session fall back to its own
					// FindByPosition.
					Window win = new Window(pt);
					if ((win != null) && (win.GetHandle() > 0) && win.IsMenu())
					{
						IntPtr winHandle = new IntPtr(win.GetHandle());
						IntPtr menu = MenuBarLayer.GetMenu(winHandle);
						int itemIndex = MenuBarLayer.MenuItemFromPoint(winHandle, menu, pt);
						string item = MenuBarLayer.GetMenuItemText(menu, (uint) itemIndex, true) as string;
						if (item != null)
						{
							// fixup for real text. "Fincl. Assets Management\tCTRL-ALT-F8"
							// GetMenuItemText will include this shortcut menu text at the end of the string
							// and the user doesnt want to see that kind of stuff in its script.
							item = item.TrimEnd();
							item = item.Replace("&", String.Empty); //remove "&" from item string
							int shortcutMenuStart = item.IndexOf('\t');
							if (shortcutMenuStart > 0)
							{
								item = item.Substring(0, shortcutMenuStart);
							}
							// This assumes the top parent is a container; the cast exception is
							// caught below. The hit on the menu item is then widened to its
							// enclosing menubar proxy, or null if there is none.
							retVal = ((SAPGuiVContainerProxy) topParent).FindByName(item, "GuiMenu");
							while ((retVal != null) && !(retVal is SAPGuiMenubarProxy))
							{
								retVal = retVal.GetParent();
							}
						}
					}
				}
			
				catch(Exception e)
				{
					debug.Error("Error determining if child@point is a menu: " + e.ToString());
				}
				if (retVal == null) 
				{
					ProxyTestObject target = session.FindByPosition(pt.X, pt.Y);
					if (target != null)
					{
						if (target.ShouldBeMapped())
						{
							retVal = target;
						}
						else
						{
							debug.Verbose("SAP::GetChildAtPoint - child \"" + target.GetProperty(PROPERTY_ID) + "\" is not mappable.");
							// An unmappable hit is replaced by its nearest mappable ancestor,
							// which may be this object itself.
							retVal = target.GetMappableParent();
						}
					}
				}
			}
			else
			{
				debug.Error("GetChildAtPoint: unable to get session?!?");
			}
			// A hit on this object itself is reported as no child. This stops a caller that walks
			// down through children from looping on the same control.
			if ((retVal != null) && retVal.GetProperty(PROPERTY_ID).Equals(GetProperty(PROPERTY_ID)))
				retVal = null;
			return retVal;
		}

		/// <summary>Returns the client rectangle, in client coordinates.</summary>
		public virtual Rectangle GetClientRectangle()
		{
			Rectangle rt = new Rectangle(0,0,0,0);
			try
			{
				GuiVComponent wndProxy = theTestObject as GuiVComponent;
				// Origin is (0,0), so client coordinates are relative to the control. A failed COM
				// read leaves an empty rectangle.
				rt = new Rectangle(0,0,wndProxy.Width,wndProxy.Height);
			}
			catch (Exception ex)
			{
				debug.Error("Error: " + ex.Message + " getting screen rect for: "	+ GetObjectClassName());
			}
			return rt;
		}
		
		///<summary>
		/// Returns the screen rectangle, in screen coordinates.
		/// If it is unable to get the screen rectangle, returns an empty rectangle.
		/// Note: SAP uses absolute screen co-ords so GetScreenRectangle == GetClippedScreenRecntangle
		///</summary>
		public virtual Rectangle GetScreenRectangle()
		{
			Rectangle rt = new Rectangle(0,0,0,0);
			try
			{
				GuiVComponent wndProxy = theTestObject as GuiVComponent;
				rt = new Rectangle(wndProxy.ScreenLeft, wndProxy.ScreenTop, wndProxy.Width, wndProxy.Height);
			}
			catch (Exception ex)
			{
				debug.Error("Error: " + ex.Message + " getting screen rect for: " + GetObjectClassName());
			}
			return rt;
		}
		
		///<summary>
		/// Returns the clipped screen rectangle, in screen coordinates.
		///
		/// Description
		/// This method is overriden here due to an annoying behavior of SAP. It seems that parents get enabled before
		/// their children do, so we resort to checking to see if the parent is enabled before we look at the children.
		/// That way, disabled children will be ignored.
		///</summary>
		public virtual Rectangle GetClippedScreenRectangle()
		{
			Rectangle rt = GetScreenRectangle();
			// A rectangle equal to NullRectangle means the bounds were unreadable. It is returned
			// as it is, without clipping.
			if (rt != NullRectangle)
			{
				ProxyTestObject parent = GetParent();
				// A tab page is skipped so the control is clipped by the tab strip that holds it.
				if (parent is SAPGuiTabProxy)
				{
					parent = parent.GetParent();
				}
				if (parent != null && parent is IGraphical)
				{
					// The check is for IGraphical, but the cast is to SAPGuiVComponentProxy.
					// Clipping is recursive, so the visible area shrinks at each ancestor. An
					// unreadable ancestor makes the whole result empty.
					Rectangle parentsRect = ((SAPGuiVComponentProxy) parent).GetClippedScreenRectangle();
					if (FtDebug.DEBUG) debug.Debug("GetClippedScreenRectangle: {0}: {1}", parent.GetDescriptiveName(), parentsRect);
					if (parentsRect != NullRectangle)
					{
						rt = Rectangle.Intersect(rt, parentsRect);
					}
					else
					{
						rt = NullRectangle;
					}
				}
			}
			if (FtDebug.DEBUG) debug.Debug("GetClippedScreenRectangle clippedRect: " + rt);
			return rt;
		}
		
		///<summary>
		/// Returns the screen point that corresponds to the given point relative
		/// to the object (where 0,0 maps to the upper left-hand corner of the object in 
		/// its client rectangle), as it needs to be based on where the object is
		/// currently on the screen.
		///
		/// Note: SAP uses absolute screen points, although it refers to them as screen relative.
		///</summary>
		public virtual Point GetScreenPoint(Point pt)
		{
			Rectangle rt = GetScreenRectangle();
			// Point is a value type, so Offset changes only the local copy. For example, (5,5) on
			// a control at (100,200) gives (105,205).
			pt.Offset(rt.Left,rt.Top);
			return pt;
		}

		///<summary>
		/// Returns the point on the screen for the object.
		/// This will be the point of the center of the client rectangle of the object
		/// relative to the screen, or throw an exception if that point is 
		/// not valid or unobtainable.
		///</summary>
		public virtual Point GetScreenPoint()
		{
			// This is the object-relative centre, not a screen point. For a 80x20 control it is
			// (40,10). The callers pass it through GetScreenPoint(Point) before use.
			Rectangle rt = GetClientRectangle();
			return new Point(rt.Left + rt.Width/2, rt.Top + rt.Height/2);
		}

		///<summary>
		/// Mouse click the left mouse button on this proxy.
		///
		/// Description
		/// A screen point will be computed.  It will try to be in the middle of the object,
		/// but if that point is not on the screen, it will try to display that point.
		/// In some cases, this may cover up an object that is currently being displayed instead.
		///</summary>
		public virtual void Click()
		{					
			Click(MouseModifiers.Left());
		}

		///<summary>
		/// Mouse click with the specified modifier(s) on this proxy.
		///
		/// Description
		/// A screen point will be computed.  It will try to be in the middle of the object,
		/// but if that point is not on the screen, it will try to display that point.
		/// In some cases, this may cover up an object that is currently being displayed instead.
		///</summary>
		public virtual void Click(MouseModifiers modifiers)
		{
			Click(modifiers, GetScreenPoint());
		}

		///<summary>
		/// Mouse click the left mouse button in this object at the given object point (0,0 is at 
		/// the upper-left corner of the object's client rectangle).	
		///
		/// Description
		/// It will use GetScreenPoint(point) to compute a working point to use for the click.
		///</summary>
		public virtual void Click(Point pt)
		{
			Click(MouseModifiers.Left(), pt);
		}

		///<summary>
		/// Mouse click with the specified modifier(s) in this object at the 
		/// given object point	(0,0 is at the upper-left corner of the object's client
		/// rectangle).
		///
		/// Description
		/// It will use GetScreenPoint(point) to compute a working point to use for the click.
		///</summary>
		public virtual void Click(MouseModifiers modifiers, Point pt)
		{
			NClick(1, modifiers, pt);
		}

		///<summary>
		/// Double-click the left mouse buton on this proxy.
		///
		/// Description
		/// A screen point will be computed.  It will try to be in the middle of the object,
		/// but if that point is not on the screen, it will try to display that point.
		/// In some cases, this may cover up an object that is currently being displayed instead.
		///</summary>
		public virtual void DoubleClick()
		{
			DoubleClick(MouseModifiers.Left());					
		}

		///<summary>
		/// Double-click with the specified modifier(s) on this proxy.
		///
		/// Description
		/// A screen point will be computed.  It will try to be in the middle of the object,
		/// but if that point is not on the screen, it will try to display that point.
		/// In some cases, this may cover up an object that is currently being displayed instead.
		///</summary>
		public virtual void DoubleClick(MouseModifiers modifiers)
		{
			DoubleClick(modifiers, GetScreenPoint());
		}

		///<summary>
		/// Double-click the left mouse button in this object at the given object point (0,0 is at 
		/// the upper-left corner of the object's client rectangle).	
		///
		/// Description
		/// It will use GetScreenPoint(point) to compute a working point to use for the click.
		///</summary>
		public virtual void DoubleClick(Point pt)
		{
			DoubleClick(MouseModifiers.Left(), pt);
		}

		///<summary>
		/// Double-click with the specified modifier(s) in this object at the 
		/// given object point	(0,0 is at the upper-left corner of the object's client
		/// rectangle).
		///
		/// Description
		/// It will use GetScreenPoint(point) to compute a working point to use for the click.
		///</summary>
		public virtual void DoubleClick(MouseModifiers modifiers, Point pt)
		{
			NClick(2, modifiers, pt);
		}

		///<summary>
		/// N-click with the specified modifier(s) in this object at the 
		/// given object point (0,0 is at the upper-left corner of the object's client
		/// rectangle).
		///
		/// Description
		/// It will use GetScreenPoint(pt) to compute a working point to use for the click.
		/// In addition, SAP controls may or may not respond to mouse events, so there
		/// is enough programming to know when its enough to click. Think radiobutton:
		/// need to click once . And buttongroup: need to click twice. 
		///</summary>
		public virtual void NClick(int clickCount, MouseModifiers modifiers, Point pt)
		{
			Point screenPt = Point.Empty;

			// The click is made only if the target screen point lies inside the clipped visible
			// rectangle. Otherwise UnableToPerformActionException is thrown and nothing is
			// clicked.
			Rectangle visRect = GetClippedScreenRectangle();
		    screenPt = GetScreenPoint(pt);

			debug.Verbose("NClick -object point to screen: " + screenPt);
			if ((visRect != Rectangle.Empty) && (visRect.Contains(screenPt)))
			{
				// activate the parent Frame or Dialog, as needed
				ProxyTestObject top  = GetTopMappableParent();
				if (top is SAPGuiFrameWindowProxy)
				{
					((SAPGuiFrameWindowProxy) top).Activate();
				}
				else if (top is SAPGuiDialogShellProxy)
				{
					((SAPGuiDialogShellProxy) top).Activate();
				}

				// do the click
				BaseChannelScreen.NClick(clickCount, modifiers, screenPt);
			}
			else
			{
				throw new UnableToPerformActionException("No point found for object");
			}
		}
		
		///<summary>
		/// Drag with the left mouse button on this object from an automatically determined 
		/// location inside it to an automatically determined location within the object, 
		/// always screen checking.
		///
		/// Description
		/// It will use GetScreenPoint(pt) to compute a working point to use for the drag.
		///</summary>
		public virtual void Drag()
		{
			Drag(MouseModifiers.Left());
		}

		///<summary>
		/// Drag with the specified modifier(s) on this object from an automatically determined 
		/// location inside it to an automatically determined location within the object, 
		/// always screen checking.
		///
		/// Description
		/// It will use GetScreenPoint(pt) to compute a working point to use for the drag.
		///</summary>
		public virtual void Drag(MouseModifiers modifiers)
		{
			Rectangle rect = GetClientRectangle();
			// This ends at the bottom-right pixel of the client rectangle. For a 80x20 control
			// that is (79,19), measured from the object.
			Point pt2 = new Point(rect.Width-1, rect.Height-1);
			// The start point is the object-relative centre. Drag(modifiers, pt1, pt2) converts
			// both points to screen coordinates.
			Drag(modifiers, GetScreenPoint(), pt2);
		}

		///<summary>
		/// Drag with the left mouse button in this object from the given location to 
		/// the given location, always screen checking.
		///
		/// Description
		/// It will use GetScreenPoint(pt) to compute a working point to use for the drag.
		///</summary>
		public virtual void Drag(Point pt1, Point pt2)
		{
			Drag(MouseModifiers.Left(), pt1, pt2);
		}

		///<summary>
		/// Drag with the specified modifier(s) in this object from the given location to 
		/// the given location, always screen checking.
		///
		/// Description
		/// It will use GetScreenPoint(pt) to compute a working point to use for the drag.
		///</summary>
		public virtual void Drag(MouseModifiers modifiers, Point pt1, Point pt2)
		{
			BaseChannelScreen.Drag(modifiers, GetScreenPoint(pt1), GetScreenPoint(pt2));
		}

		///<summary>
		/// N-click drag with the specified modifier(s) in this object from the given location to 
		/// the given location, always screen checking.
		///
		/// Description
		/// This allows you to hold down a button (or modifier) while dragging.
		/// 
	    /// Description
	    /// It uses GetscreenPoint() to compute a working point to use for the
	    /// drag.
		///</summary>
		public virtual void NClickDrag(int clickCount, MouseModifiers modifiers, Point pt1, Point pt2)
		{
			BaseChannelScreen.NClickDrag(clickCount, modifiers, GetScreenPoint(pt1), GetScreenPoint(pt2));
		}

		///<summary>
		/// Drag with the left mouse button on this proxy to the given point on
		/// the screen (just a forwarder to DragToScreenPoint(Point, Point).
		///
		/// Description
		/// The starting point will be in the middle of the object.
		///</summary>
		public virtual void DragToScreenPoint(Point screenPt)
		{
			DragToScreenPoint(GetScreenPoint(), screenPt);
		}

		///<summary>
		/// Drag with the left mouse button from the given object point (0,0 is at 
		/// the upper-left corner of the object's client rectangle) to the given point on
		/// the screen.
		///
		/// Description
		/// It will use GetScreenPoint(point) to compute a working point to use for the
		/// drag.
		///</summary>
		public virtual void DragToScreenPoint(Point objectPt, Point screenPt)
		{
			DragToScreenPoint(MouseModifiers.Left(), objectPt, screenPt);
		}

		///<summary>
		/// Drag with the specified modifier(s) from the given object point (0,0 is at 
		/// the upper-left corner of the object's client rectangle) to the given point on
		/// the screen.
		///
		/// Description
		/// It uses GetscreenPoint() to compute a working point to use for the
		/// drag.
		///</summary>
		public virtual void DragToScreenPoint(MouseModifiers modifiers, Point objectPt, Point screenPt)
		{
			BaseChannelScreen.DragToScreenPoint(modifiers, GetScreenPoint(objectPt), screenPt);
		}

		///<summary>
		/// N-click drag with the specified modifier(s) from the given object point (0,0 is at 
		/// the upper-left corner of the object's client rectangle) to the given point on
		/// the screen.
		///
		/// Description
		/// This allows you to hold down a button (or modifier) while dragging.
		///</summary>
		public virtual void NClickDragToScreenPoint(int clickCount, MouseModifiers modifiers, Point objectPt, Point screenPt)
		{
			BaseChannelScreen.NClickDragToScreenPoint(clickCount, modifiers, GetScreenPoint(objectPt), screenPt);
		}

		///<summary>
		/// Move the mouse to the given point of this proxy.
		///</summary>
		public virtual void MouseMove(Point pt)
		{
			MouseMove(MouseModifiers.Left(), pt);
		}

		///<summary>
		/// Move the mouse with the specified modifier(s) to the given point of this proxy.
		///</summary>
		public virtual void MouseMove(MouseModifiers modifiers, Point pt)
		{
			BaseChannelScreen.MouseMove(modifiers, GetScreenPoint(pt));
		}

		///<summary>
		/// Hover the mouse at the default location for the given amount of time.
		/// It will begin by moving the mouse to the default location prior to beginning to hover.
		/// Hover time is in seconds (floating point fraction between 0.0 and 999.0) 
		///</summary>
		public virtual void Hover(double secondDelay)
		{
			Hover(secondDelay, GetScreenPoint());
		}

		///<summary>
		/// Hover the mouse (hold it still) in this object for the default amount of time.
		/// It hovers at the default location.
		///</summary>
		public virtual void Hover()
		{
			Hover(GetScreenPoint());
		}

		///<summary>
		/// Hover the mouse at the given point for the default amount of time.
		/// It will begin by moving the mouse to the given point prior to beginning to hover.
		///</summary>
		public virtual void Hover(Point pt)
		{
			// A delay of 0 is passed on as it is. What 0 means is up to BaseChannelScreen.Hover.
			BaseChannelScreen.Hover(0, GetScreenPoint(pt));
		}

		///<summary>
		/// Hover the mouse at the given point for the given amount of time (in seconds),
		/// where secondDelay is a floating point fraction between 0.0 and 999.0.
		/// It will begin by moving the mouse to the given point prior to beginning to hover.
		///</summary>
		public virtual void Hover(double secondDelay, Point pt)
		{
			BaseChannelScreen.Hover(secondDelay, GetScreenPoint(pt));
		}
		#endregion		
		public void SetFocus()
		{
			((GuiVComponent)theTestObject).SetFocus();
		}
		public void ShowContextMenu()
		{
			((GuiVComponent)theTestObject).ShowContextMenu();
		}
		public void Press()
		{
			Invoke("Press", null, new object[0]);
		}
		public ProxyTestObject[] DumpState(string innerObject)
		{
			// try the SAP frame method, with no parameters first
			GuiCollection stuff = ((GuiVComponent)theTestObject).DumpState(innerObject);

			// variables
			ProxyTestObject[] retObjects = new ProxyTestObject[stuff.Length];
	
			// Each element returned by SAP is wrapped in a proxy through the domain, keeping SAP's
			// order.
			for (int i = 0; i < stuff.Length; i++)
			{
				retObjects[i] = domain.GetProxy(stuff.ElementAt(i), GetChannel());
			}
			return retObjects;
		}
		public bool Visualize(bool on, string innerObject)
		{
			return ((GuiVComponent)theTestObject).Visualize(on, innerObject);
		}
		public virtual void SetText(string text)
		{		
			// Only changeable fields accept text. Read-only ones throw
			// UnableToPerformActionException instead of a COM error.
			if (((GuiVComponent)theTestObject).Changeable)
			{
				((GuiVComponent)theTestObject).Text = text;
			}
			else
			{
				throw new UnableToPerformActionException(Message.Fmt("sap.guivcomponent.text.notchangeable"));
			}
		}
		
		public virtual string GetText()
		{		
			return ((GuiVComponent)theTestObject).Text;
		}
		public virtual bool IsChangeable()
		{			
			return ((GuiVComponent)theTestObject).Changeable;
		}
	}
}
