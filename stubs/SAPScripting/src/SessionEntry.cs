// Stand-in for SAP GUI Scripting: a line of session.txt with the lines indented below it.
using System.Collections;

namespace Interop.SAPScripting
{
	/// <summary>
	/// A line of session.txt, split at "|", with the lines below it.
	/// </summary>
	internal class SessionEntry
	{
		internal string[] Fields;
		internal ArrayList Children = new ArrayList();

		internal SessionEntry(string[] fields)
		{
			Fields = fields;
		}

		/// <summary>
		/// Whether it is a component: its second field is a SAP type.
		/// </summary>
		internal bool IsComponent
		{
			get { return Fields.Length >= 2 && Fields[1].StartsWith("Gui"); }
		}
	}
}
