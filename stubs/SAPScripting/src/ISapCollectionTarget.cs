// Stand-in for SAP GUI Scripting: the dual interface of a collection.
using System.Collections;

namespace Interop.SAPScripting
{
	/// <summary>
	/// An ordered collection of SAP GUI Scripting values or objects.
	/// </summary>
	public interface ISapCollectionTarget : IEnumerable
	{
		int Count { get; }

		int Length { get; }

		object ElementAt(int Index);

		object Item(object Index);
	}
}
