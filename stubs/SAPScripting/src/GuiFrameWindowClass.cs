// Stand-in for SAP GUI Scripting: a main or modal window of a session.
using System;
using System.Runtime.InteropServices;

namespace Interop.SAPScripting
{
	/// <summary>
	/// A window: its place and size on the screen, its window state (iconic, maximized), the
	/// component with the focus, and the virtual keys its screen allows (attribute VKeys).
	/// </summary>
	public class GuiFrameWindowClass : GuiVContainerClass, GuiFrameWindow
	{
		internal GuiVComponent Focus;
		private int[] restoreBounds;

		internal GuiFrameWindowClass(string type) : base(type)
		{
		}

		public int Handle
		{
			get { return GetInt("Handle", 0); }
		}

		public bool Iconic
		{
			get { return GetBool("Iconic", false); }
		}

		public bool ElementVisualizationMode
		{
			get { return GetBool("ElementVisualizationMode", false); }
			set { Set("ElementVisualizationMode", value); }
		}

		/// <summary>
		/// The working pane's width, in characters.
		/// </summary>
		public int WorkingPaneWidth
		{
			get { return GetInt("WorkingPaneWidth", 0); }
		}

		public int WorkingPaneHeight
		{
			get { return GetInt("WorkingPaneHeight", 0); }
		}

		public GuiVComponent SystemFocus
		{
			get { return Focus; }
		}

		public GuiVComponent GuiFocus
		{
			get { return Focus; }
		}

		public bool ToolbarVisible
		{
			get { return Resolve("tbar[0]") != null; }
		}

		public bool ButtonbarVisible
		{
			get { return Resolve("tbar[1]") != null; }
		}

		public bool TitlebarVisible
		{
			get { return Resolve("titl") != null; }
		}

		public bool StatusbarVisible
		{
			get { return Resolve("sbar") != null; }
		}

		public void MoveWindow(int X, int Y, int Width, int Height)
		{
			Set("Left", X);
			Set("Top", Y);
			Set("Width", Width);
			Set("Height", Height);
		}

		/// <summary>
		/// Fills the screen (the application's ScreenWidth and ScreenHeight); Restore undoes it.
		/// </summary>
		public void Maximize()
		{
			if (restoreBounds == null)
			{
				restoreBounds = new int[] { Left, Top, Width, Height };
			}
			GuiComponentClass application = Root;
			MoveWindow(0, 0, application.GetInt("ScreenWidth", Width), application.GetInt("ScreenHeight", Height));
			Set("Iconic", false);
		}

		public void Iconify()
		{
			Set("Iconic", true);
		}

		public void Restore()
		{
			Set("Iconic", false);
			if (restoreBounds != null)
			{
				MoveWindow(restoreBounds[0], restoreBounds[1], restoreBounds[2], restoreBounds[3]);
				restoreBounds = null;
			}
		}

		/// <summary>
		/// Closes the window; closing the main window (wnd[0]) ends the session.
		/// </summary>
		public void Close()
		{
			Session.CloseWindow(this);
		}

		public bool IsVKeyAllowed(int VKey)
		{
			foreach (string key in Get("VKeys", "").Split(','))
			{
				if (key.Trim() == VKey.ToString())
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Sends a virtual key to the server: the screen's changes go with it (a round trip).
		/// </summary>
		public void SendVKey(int VKey)
		{
			if (!IsVKeyAllowed(VKey))
			{
				throw new COMException("The virtual key " + VKey + " is not enabled in " + Id);
			}
			Session.Roundtrip();
		}

		public string HardCopy(string Filename)
		{
			throw new NotSupportedException("The stand-in SAP GUI draws no windows to copy");
		}

		public int ShowMessageBox(string Title, string Text, int MsgIcon, int MsgType)
		{
			throw new NotSupportedException("The stand-in SAP GUI shows no message boxes");
		}

		/// <summary>
		/// Sets the working pane's size, in characters.
		/// </summary>
		public void ResizeWorkingPane(int Width, int Height, bool ThrowOnFail)
		{
			Set("WorkingPaneWidth", Width);
			Set("WorkingPaneHeight", Height);
		}

		public void SetVerticalScrollBar(object Position)
		{
			UserArea.SetVerticalScrollBar(Position);
		}

		public void SetHorizontalScrollBar(object Position)
		{
			UserArea.SetHorizontalScrollBar(Position);
		}

		private GuiUserAreaClass UserArea
		{
			get
			{
				GuiUserAreaClass userArea = Resolve("usr") as GuiUserAreaClass;
				if (userArea == null)
				{
					throw new COMException(Id + " has no user area");
				}
				return userArea;
			}
		}
	}
}
