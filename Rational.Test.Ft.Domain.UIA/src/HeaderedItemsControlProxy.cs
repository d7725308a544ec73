/*
 * Adds header reading to the items-control proxy. The child holding the header is found by its
 * AutomationId, and its text is built by joining the names of its raw-view children. The result is
 * wrapped as a Text subitem, so callers always get a subitem even when no header exists.
 */
using System;
using System.Collections;
using System.Text;
using System.Windows.Automation;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Vp;


namespace Rational.Test.Ft.Domain.UIA
{
	
	public class HeaderedItemsControlProxy : ItemsControlProxy
	{
        public HeaderedItemsControlProxy(UIATestDomainImplementation domain, object theTestObject) : base(domain, theTestObject)
		{
		}

		/// <summary>
		/// Every child is checked and a later "Header" child overwrites an earlier one, so the last
		/// match wins. With no match, text stays null and a Text built from null is returned.
		/// </summary>
		protected virtual Subitem GetHeaderSubitem(AutomationElement element)
		{

			string text = null;
			ArrayList list = GetChildItems(element);
			
			if (list.Count > 0)
			{
				for (int i = 0; i < list.Count; i++)
				{
					
					AutomationElement child = (AutomationElement)list[i];
					
					if (child != null )
					{
						if ( child.Current.AutomationId.Equals("Header") )
						{
						    text = GetContentData(child);
						}
					}
				}
			}
			
			Text subItem = new Text(text);
			
			return subItem;
		}		
		
		/// <summary>
		/// Joins the names of all direct raw-view children with no separator, so children "File"
		/// and "Menu" give "FileMenu". A childless element falls back to the name of this proxy's
		/// own object, not of the element passed in. A null element gives null.
		/// </summary>
		protected string GetContentData(AutomationElement element)
		{
			
			if (element == null)
				return null;
		    
			ArrayList Symbols = new ArrayList();
			AutomationElement child = TreeWalker.RawViewWalker.GetFirstChild(element);
			
			string contentdata = string.Empty;

			if (child != null)
			{
					Symbols.Add(child.Current.Name);
				while (child != null)
				{
					child = TreeWalker.RawViewWalker.GetNextSibling(child);
					if (child != null)
					{
						Symbols.Add(child.Current.Name);
					}
				}
			}
			else
			{
				Symbols.Add(this.myTestObject.Current.Name);
			}
			int upperlimit = (Symbols != null)? Symbols.Count : 0;

			if (upperlimit == 0)
				return String.Empty;

			StringBuilder text = new StringBuilder();

			for (int i =0; i < upperlimit; i++)
			{
				text.Append(Symbols[i]);
			}
			return text.ToString();		
		}
   }
}
