/*
 * Treats a UI Automation group as a "GroupBox" that is never mapped by itself; when it sits inside
 * a data grid, the grid's mappable proxy stands in for it.
 */
using System.Windows.Automation;
using Rational.Test.Ft;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Vp;

namespace Rational.Test.Ft.Domain.UIA
{
	public class GroupProxy : AutomationElementProxy, INestedControl
	{
		public GroupProxy(UIATestDomainImplementation domain, object theTestObject): base(domain, theTestObject)
		{
			this.myTestObject = (AutomationElement)theTestObject;
		}

		public override string GetRole()
		{
			return "GroupBox";
		}

		public override bool ShouldBeMapped()
		{
			return false;
		}

		/// <summary>
		/// Despite its name, cell holds the enclosing data grid found from this group. Its mappable
		/// proxy is returned, and null means the group is in no data grid.
		/// </summary>
		public ProxyTestObject UseNestedProxyForControl()
		{
			if (FtDebug.DEBUG)
				debug.debug("GroupProxy, UseNestedProxyForControl.");	
			AutomationElement cell = UIAHelper.IsContainedInDataGrid(this.myTestObject);

			if (cell != null)
			{
				if (FtDebug.DEBUG)
					debug.debug("GroupProxy, UseNestedProxyForControl, Group in Data Grid.");

				return GetMappableProxy(cell);
			}

			return null;
		}
		
	}
}
