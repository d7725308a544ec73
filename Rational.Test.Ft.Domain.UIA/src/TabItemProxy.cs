using System;
using System.Collections;
using System.Drawing;
using System.Windows.Automation;
using Rational.Test.Ft;
using Rational.Test.Ft.Domain.UIA;
using Rational.Test.Ft.Object.Interfaces;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;

namespace Rational.Test.Ft.Domain.UIA {

	/// <summary>
	///   Represents a UIA TabItem.
	/// </summary>
 	public class TabItemProxy : ContentControlProxy {

	  public TabItemProxy(UIATestDomainImplementation domain, object theTestObject) : base(domain, theTestObject) {
	  }

		#region AutomationElementProxy

	  /// <summary>
	  ///   Comparable to ControlType in AE.
	  /// </summary>
	  public override string GetRole() {
		  return "TabbedPage";
	  }

	/// <summary>
	///   Create a collection of arguments for actions like Click, DblClick ...
	///   that can be run on the proxy object associated with the receiving test
	///   object, given the array of actual parameters in the invocation and
	///   the expected parameter types.
	/// </summary>
	/// <param name="point">point the point where the test-object is clicked</param>
	protected override ArrayList GetActionArgs(Point point) {
		// Text plus index is used only when another tab in the same container has the same text,
		// so recorded scripts stay readable for unique tabs.
		ArrayList actionArgs = new ArrayList();
		Subitem subitem = null;
		String text = GetText();
		// getIndex returns -1 when the position cannot be found, which is why -1 is tested.
		int index = getIndex();
		if (text != null && index != -1 && IsHavingDuplicateTabs(text)) {
			subitem = new Text(text, index);
		} else if (text != null) {
			subitem = new Text(text); 
		} else if (index != -1) {
			subitem = new Index(index);
		} else {
			return base.GetActionArgs(point);
		}
		if (subitem != null) {
			actionArgs.Add(subitem);
		} 
		return actionArgs;
	}
	
	/// <summary>
	/// Compares against every sibling item except this element itself.
	/// </summary>
	private bool IsHavingDuplicateTabs(String text) {
		AutomationElement parentElement = getParentContainerTab();
		if (parentElement != null) {
			AutomationElementCollection items = UIAHelper.GetSelectionItemsFromContainer(parentElement);
			for (int i = 0; items!=null && i<items.Count; i++) {
				if (UIAHelper.GetConcatenatedTextData(items[i]).Equals(text) && !myTestObject.Equals(items[i])) {
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	///   Returns a MethodSpecification object that can be used to invoke replay actions like, Click, DblClick, moveTo, MDouseDown...
	/// </summary>
	/// <param name="pt">
	///   point the point where the test-object is clicked
	/// </param>
	public override MethodSpecification GetMethodSpecForPoint(Point pt) {
		ArrayList actionArgs = new ArrayList();
		// Uses the base class arguments, not this class's subitem-based override.
		actionArgs = base.GetActionArgs(pt);
		if(actionArgs != null){
			object[] args = new object[actionArgs.Count];
			for(int i=0; i<actionArgs.Count; i++){
				args[i] = actionArgs[i];
			}
			// Replays through "getScreenPoint" on this proxy with those arguments when the base
			// supplies any.
			return MethodSpecification.ProxyMethod(this, "getScreenPoint", args, this.GetScriptCommandFlags());
		} else {
			return base.GetMethodSpecForPoint(pt);
		}
	}

	private Subitem getIndexSubitem() {
		int index = getIndex();
  	if (index >= 0) {
	  		return new Index(index);
	  	}
  	return null;
	}
		
	private int getIndex() {
		AutomationElement parentElement = getParentContainerTab();
		return UIAHelper.GetSelectionIndexFromContainer(myTestObject, parentElement);
	}
		
	private Subitem GetTextSubitem() {
  	String text = GetText();
  	if (text != null) {
	  	return new Text(text);
  	}
  	return null;
	}

	/// <summary>
	/// An empty string is treated like null so callers fall back to index-based subitems.
	/// </summary>
	private String GetText() {
		String text = UIAHelper.GetConcatenatedTextData(myTestObject);
		if (text != null && !"".Equals(text)) {
			return text;
		}
		return null;
	}

	/// <summary>
	/// Actions are run against the owning tab control's proxy, which resolves the subitem.
	/// </summary>
	protected override ProxyTestObject GetTestObjectForMethodSpec() {
		AutomationElement parentElement = getParentContainerTab();
		return domain.GetProxy(parentElement);
	}

	private AutomationElement getParentContainerTab() {
		// Prefers the selection container and falls back to the nearest ancestor of Tab type.
		AutomationElement parentElement = UIAHelper.GetSelectionItemContainer(myTestObject);
		if (parentElement == null) {
			parentElement = UIAHelper.GetParentElementOfType(myTestObject, ControlType.Tab);
		}
		return parentElement;
	}


 	  protected override Rectangle GetScreenRectangle(AutomationElement tabItemElement) {
 	  	if (FtDebug.DEBUG) { 
 	  		debug.debug("TabItemProxy, GetScreenRectangle.");
 	  	}
		SelectionItemPattern sip = AutomationHelper.GetControlPattern(tabItemElement, SelectionItemPattern.Pattern) as SelectionItemPattern;
 	  	if (sip != null) {
 	  		// A selected tab's bounds are replaced by the whole tab control's bounds.
 	  		if (sip.Current.IsSelected) {
			  	if (FtDebug.DEBUG) { 
	 	  			debug.debug("TabItemProxy, GetScreenRectangle, tabitem is selected.");
			  	}
 	  			return base.GetScreenRectangle(getParentContainerTab());
 	  		}
 	  	}
 	  	return base.GetScreenRectangle(tabItemElement);
	}


		#endregion

	protected override String[] GetContentData(bool textOnly) {
		if (FtDebug.DEBUG) { 
			debug.debug("TabItemProxy, get content data:"+textOnly);
		}
	  // Always returns text from the content view regardless of textOnly.
	  return UIAHelper.GetTextData(myTestObject, TreeWalker.ContentViewWalker, true);
	}

	} //end of CLASS TabItemProxy

} //end of NAMESPACE Rational.Test.Ft.Domain.UIA
