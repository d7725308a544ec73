/*
 * Edit-mask proxy that uses the PB object class name of its window as its descriptive name and
 * offers its current text as a data-driven SetText command.
 */
using System.Collections;
using Rational.Test.Ft;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Domain.Pdf;

namespace Rational.Test.Ft.Domain.PBWin32
{
	public class EditMaskProxy:EditProxy
	{
		public EditMaskProxy(PdfTestDomainImplementation domain,
			IChannel channel,
			IWinControl theTestControl) :
			base (domain, channel, theTestControl)
		{
		}

		// override to supply descriptive name for this test object
		public override string GetDescriptiveName()
		{
			return PBUtils.PBNGetObjectClassName(this.theTestObject.HWND);
		}

		public override MethodSpecification GetDataDrivableCommand()
		{
			// A non-editable control yields no command, and a null text becomes an empty datapool
			// value.
			if (!IsEditable())
				return null;
			string text = GetText();
			if (text == null)
				text = "";
			return MethodSpecification.ProxyMethod(this, "SetText", MethodSpecification.DatapoolRef(text));
		}

		protected override void AddDataDrivableCommands(ProxyTestObject proxy, ArrayList commands, int includeChildren)
		{
			// Children are never included, whatever value the caller passed.
			base.AddDataDrivableCommands(proxy, commands, 0);
		}	
	}
}
