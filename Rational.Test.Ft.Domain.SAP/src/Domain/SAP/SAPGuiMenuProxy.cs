namespace Rational.Test.Ft.Domain.SAP
{
	/// <summary>
	/// Proxy of a menu entry (GuiMenu) of a window's menu bar or of another menu: selects it.
	/// </summary>
	public class SAPGuiMenuProxy : SAPGuiVContainerProxy
	{
		public SAPGuiMenuProxy(SAPTestDomainImplementation domain, IChannel channel, object theTestObject) : base(domain, channel, theTestObject)
		{
		}

		public override string GetTestObjectClassName()
		{
			return "SAPGuiMenuTestObject";
		}

		/// <summary>
		/// Selects the entry: opens a menu, or sends an item's function code.
		/// </summary>
		public void Select()
		{
			Invoke("Select");
		}
	}
}
