/*
 * List view proxy whose descriptive name is the PB object class name read from its window handle.
 */
using Rational.Test.Ft;
using Rational.Test.Ft.Domain.Pdf;

namespace Rational.Test.Ft.Domain.PBWin32
{
	internal class PBListViewProxy : ListViewProxy
	{
		public PBListViewProxy(PdfTestDomainImplementation domain, 
			IChannel channel, 
			IWinControl  theTestControl) :
			base (domain, channel, theTestControl)
		{
		}

		public override string GetDescriptiveName()
		{
			return PBUtils.PBNGetObjectClassName(this.theTestObject.HWND);
		}
	}
}
