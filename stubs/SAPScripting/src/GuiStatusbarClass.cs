// Stand-in for SAP GUI Scripting: the status bar of a window.
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Interop.SAPScripting
{
	/// <summary>
	/// The status bar, sbar: its message text, type, id, number and parameters (attribute
	/// MessageParameters, separated by commas).
	/// </summary>
	public class GuiStatusbarClass : GuiVComponentClass
	{
		internal GuiStatusbarClass() : base("GuiStatusbar")
		{
		}

		public string MessageType
		{
			get { return Get("MessageType", ""); }
		}

		public string MessageId
		{
			get { return Get("MessageId", ""); }
		}

		public string MessageNumber
		{
			get { return Get("MessageNumber", ""); }
		}

		public bool MessageAsPopup
		{
			get { return GetBool("MessageAsPopup", false); }
		}

		/// <summary>
		/// The message's parameters, as SAP's indexed property MessageParameter (get_MessageParameter).
		/// </summary>
		[IndexerName("MessageParameter")]
		public string this[int Index]
		{
			get
			{
				string parameters = Get("MessageParameters", "");
				string[] values = parameters.Length == 0 ? new string[0] : parameters.Split(',');
				if (Index < 0 || Index >= values.Length)
				{
					throw new COMException("The message has no parameter " + Index);
				}
				return values[Index];
			}
		}
	}
}
