namespace Rational.Test.Ft.Domain.SAP
{
	/// <summary>
	/// Proxy of a modal window (GuiModalWindow): a frame window of the session over its main
	/// window, with the same top-level test object.
	/// </summary>
	public class SAPGuiModalWindowProxy : SAPGuiFrameWindowProxy
	{
		public SAPGuiModalWindowProxy(SAPTestDomainImplementation domain, IChannel channel, object theTestObject) : base(domain, channel, theTestObject)
		{
		}

		public override string GetTestObjectClassName()
		{
			return "SAPTopLevelTestObject";
		}
	}
}
