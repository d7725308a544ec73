// Stand-in for SAP GUI Scripting: an HTML viewer shell.
using System.Collections;
using System.Runtime.InteropServices;

namespace Interop.SAPScripting
{
	/// <summary>
	/// An HTML viewer (GuiShell, SubType HTMLViewer) showing a page whose sapevent links (link
	/// lines: "link | sapevent:... | Frame=..."; no Frame: the page itself) raise an event on the
	/// server when followed.
	/// </summary>
	public class GuiHTMLViewerClass : GuiShellClass
	{
		private ArrayList links = new ArrayList();

		internal GuiHTMLViewerClass()
		{
		}

		internal override void AddData(string[] fields)
		{
			if (fields[0] == "link")
			{
				links.Add(SessionFile.ReadAttributes(fields, 2)["Frame"] + "|" + fields[1]);
			}
			else
			{
				base.AddData(fields);
			}
		}

		/// <summary>
		/// Follows the page's sapevent link of the url in the frame, with the data of its form.
		/// </summary>
		public void SapEvent(string Frame, string PostData, string Url)
		{
			if (!links.Contains(Frame + "|" + Url))
			{
				throw new COMException("The page of " + Id + " has no link " + Url + (Frame.Length > 0 ? " in frame " + Frame : ""));
			}
			Session.Roundtrip();
		}
	}
}
