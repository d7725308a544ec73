using System;
using System.Collections;
using Rational.Test.Ft.Domain;
using System.Windows.Forms;

namespace Rational.Test.Ft.Domain.Net
{
	[ThreadingModel( ThreadingModel.Main )]
	public class ContextMenuStripProxy : ToolStripDropDownMenuProxy
	{
		private System.Windows.Forms.ContextMenuStrip myTestObject;



		public ContextMenuStripProxy( NetTestDomainImplementation domain, IChannel channel, object theTestObject ) : base( domain, channel, theTestObject )
		{
			// Throws InvalidCastException if theTestObject is not a ContextMenuStrip, so this
			// proxy must only be created for context menu strips.
			myTestObject = ( System.Windows.Forms.ContextMenuStrip ) theTestObject;
		}

		#region IVisualTestObject Members
        /// <summary>
        /// Reports the pop-up menu role rather than whatever role the drop-down base proxy gives.
        /// </summary>
        public override string GetRole()
		{
			return "PopupMenu";
		}

		/// <summary>
		/// The control's recognition properties (class and name), by which a shown context menu is
		/// found among the top-level objects.
		/// </summary>
		public override Hashtable GetRecognitionProperties()
		{
			Hashtable props = base.GetRecognitionProperties();

			return props;
		}

		#endregion
	}
}
