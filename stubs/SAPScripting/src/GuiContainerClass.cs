// Stand-in for SAP GUI Scripting: a container that is not shown (application, connection, session).
namespace Interop.SAPScripting
{
	/// <summary>
	/// A component that holds others and is not on the screen itself.
	/// </summary>
	public class GuiContainerClass : GuiComponentClass, GuiContainer
	{
		internal GuiContainerClass(string type) : base(type)
		{
		}

		public override bool ContainerType
		{
			get { return true; }
		}

		public GuiComponentCollection Children
		{
			get { return new GuiComponentCollectionClass(VisibleItems()); }
		}

		public GuiComponent FindById(string Id)
		{
			return FindComponent(Id, null);
		}

		public GuiComponent FindById(string Id, object Raise)
		{
			return FindComponent(Id, Raise);
		}
	}
}
