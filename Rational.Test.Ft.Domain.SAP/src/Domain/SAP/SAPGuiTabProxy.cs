/*
 * Wraps one SAP GUI tab as a test proxy that is always mapped, with role "PageTab". Its actions
 * cast the wrapped object to GuiTab and call it directly. Its clipped rectangle is the full screen
 * rectangle.
 */
using System.Drawing;

using Interop.SAPScripting;

using Rational.Test.Ft.Script;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Util;

namespace Rational.Test.Ft.Domain.SAP
{
	public class SAPGuiTabProxy : SAPGuiVContainerProxy
	{
		public SAPGuiTabProxy(SAPTestDomainImplementation domain, IChannel channel, object theTestObject) : base(domain, channel, theTestObject)
		{
		}
		
		public override string GetTestObjectClassName()
		{
			return "SAPGuiTabTestObject";
		}

		public override string GetRole()
		{
			return "PageTab";
		}

		public override bool ShouldBeMapped()
		{
			return true;
		}
		
		/// <summary>
		/// No clipping against the parent strip happens here: the result equals GetScreenRectangle,
		/// and it is logged only when FtDebug.DEBUG is on.
		/// </summary>
		public override Rectangle GetClippedScreenRectangle()
		{
			Rectangle clippedRect = GetScreenRectangle();
	
			if(FtDebug.DEBUG)
			{
				debug.Debug("GetClippedScreenRectangle clippedRect: " + clippedRect);
			}
			
			return clippedRect;
		}
		
		/// <summary>
        /// scrolls to the leftmost tab of the tabstrip
        /// </summary>
		public virtual void ScrollToLeft()
		{
			// The wrapped object is assumed to be a GuiTab; the cast throws InvalidCastException
			// otherwise.
			GuiTab abc = (GuiTab)theTestObject;
			abc.ScrollToLeft();
		}

        /// <summary>
        /// selects the Tab
        /// </summary>
		public virtual void Select()
		{
			GuiTab abc = (GuiTab)theTestObject;
			abc.Select();
		}
		
	}
}
