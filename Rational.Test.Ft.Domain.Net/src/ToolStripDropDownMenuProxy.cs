/*
 * Proxy for a ToolStripDropDownMenu that takes all of its behaviour from the drop-down proxy; the
 * constructor only keeps a typed reference, and its cast throws for any other object type.
 */
using System;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Script;
using System.Windows.Forms;

namespace Rational.Test.Ft.Domain.Net
{
	[ThreadingModel( ThreadingModel.MultiThreaded )]
	public class ToolStripDropDownMenuProxy : ToolStripDropDownProxy
	{
		#region member_variables

		private ToolStripDropDownMenu myTestObject;
		#endregion member_variables

		public ToolStripDropDownMenuProxy( NetTestDomainImplementation domain, IChannel channel, 
			object theTestObject ) : base( domain, channel, theTestObject )
		{
			this.myTestObject = (ToolStripDropDownMenu)theTestObject;
		}
	}
}
