/*
 * Exposes the items in a drop-down item's drop-down as child proxies. The same list serves as both
 * children and mappable children, so anything built from the children also decides what gets
 * mapped.
 */
using System;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Util;
using System.Windows.Forms;
using Rational.Test.Ft.Script;

namespace Rational.Test.Ft.Domain.Net
{
	[ThreadingModel( ThreadingModel.MultiThreaded )]
	public class ToolStripDropDownItemProxy : ToolStripItemProxy
	{
		#region member_variables

		private ToolStripDropDownItem myTestObject;
		#endregion member_variables

		public ToolStripDropDownItemProxy( NetTestDomainImplementation domain, IChannel channel, 
				object theTestObject ) : base( domain, channel, theTestObject )
		{
			this.myTestObject = (ToolStripDropDownItem)theTestObject;
		}
		public override ProxyTestObject[] GetMappableChildren()
		{		
			return this.GetChildren();
		}
		public override ProxyTestObject[] GetChildren()
		{
			// Stays null, not an empty array, when there are no drop-down items; callers such as
			// GetNode test for null.
			ProxyTestObject[]	mappableChildren = null;

			if ( this.myTestObject.HasDropDownItems )
			{
				ToolStripItemCollection dropDownItems = this.myTestObject.DropDownItems;

				mappableChildren = new ProxyTestObject[ dropDownItems.Count ];
				for (int i = 0; i < dropDownItems.Count; i++)
					mappableChildren[ i ] = this.domain.GetProxy( dropDownItems[ i ], this.channel );
			}
			return mappableChildren;
		}
	}
}
