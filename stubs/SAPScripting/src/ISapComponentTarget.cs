// Stand-in for SAP GUI Scripting: the dual interface every object of the component tree has.
namespace Interop.SAPScripting
{
	/// <summary>
	/// What every SAP GUI Scripting object answers: its Id path, name, type and parent.
	/// </summary>
	public interface ISapComponentTarget
	{
		string Id { get; }

		string Name { get; }

		string Type { get; }

		int TypeAsNumber { get; }

		object Parent { get; }

		bool ContainerType { get; }
	}
}
