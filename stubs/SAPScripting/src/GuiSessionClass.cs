// Stand-in for SAP GUI Scripting: a session (/app/con[n]/ses[m]) and its user.
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace Interop.SAPScripting
{
	/// <summary>
	/// A session: its windows, its information (attributes SystemName, Client, User, Language,
	/// Transaction, Program, ScreenNumber) and its user. The user acts through PerformAction, one
	/// line each; while Record is on, each action raises Change. Once Record is first turned on,
	/// the user's lines are read from the console until it ends, and then the user closes the
	/// session (Destroy).
	/// </summary>
	public class GuiSessionClass : GuiContainerClass, GuiSession
	{
		internal SessionEntry Definition;
		private bool record;
		private bool busy;
		private bool closed;
		private bool acting;
		private bool closing;
		private Thread user;

		internal GuiSessionClass() : base("GuiSession")
		{
		}

		public event GuiSession_ChangeEventHandler Change;

		public event GuiSession_DestroyEventHandler Destroy;

		/// <summary>
		/// The topmost window (the modal one, when there is one).
		/// </summary>
		public GuiFrameWindow ActiveWindow
		{
			get
			{
				for (int i = Items.Count - 1; i >= 0; i--)
				{
					if (Items[i] is GuiFrameWindowClass)
					{
						return (GuiFrameWindow)Items[i];
					}
				}
				return null;
			}
		}

		public bool Record
		{
			get { return record; }
			set
			{
				record = value;
				if (value && user == null)
				{
					user = new Thread(ReadUserActions);
					user.IsBackground = false;
					user.Start();
				}
			}
		}

		public bool Busy
		{
			get { return busy; }
		}

		public GuiSessionInfoClass Info
		{
			get { return new GuiSessionInfoClass(this); }
		}

		/// <summary>
		/// Opens another session of the connection, as this one was when it was opened.
		/// </summary>
		public GuiSession CreateSession()
		{
			GuiConnectionClass connection = (GuiConnectionClass)Owner;
			return (GuiSession)SessionFile.Build(Definition, connection, "ses[" + connection.SessionsOpened++ + "]");
		}

		/// <summary>
		/// A command as typed in the command field: "/n" ends the transaction, "/nXXXX" starts
		/// XXXX, "/oXXXX" starts XXXX in a new session; anything else goes to the server.
		/// </summary>
		public void SendCommand(string Command)
		{
			if (Command.StartsWith("/n"))
			{
				if (Command.Length == 2)
				{
					EndTransaction();
				}
				else
				{
					StartTransaction(Command.Substring(2));
				}
			}
			else if (Command.StartsWith("/o"))
			{
				GuiSessionClass session = (GuiSessionClass)CreateSession();
				if (Command.Length > 2)
				{
					session.StartTransaction(Command.Substring(2));
				}
			}
			else
			{
				Roundtrip();
			}
		}

		public void StartTransaction(string Transaction)
		{
			Roundtrip();
			Set("Transaction", Transaction);
		}

		/// <summary>
		/// Back to the SAP Easy Access menu (transaction SESSION_MANAGER).
		/// </summary>
		public void EndTransaction()
		{
			Roundtrip();
			Set("Transaction", "SESSION_MANAGER");
		}

		/// <summary>
		/// The keys of a virtual key number, such as "Ctrl+S" for 11.
		/// </summary>
		public string GetVKeyDescription(int VKey)
		{
			string[] keys = { "Ctrl+E", "Ctrl+F", "Ctrl+/", "Ctrl+\\", "Ctrl+N", "Ctrl+O", "Ctrl+X", "Ctrl+C", "Ctrl+V", "Ctrl+Z", "Ctrl+PageUp", "PageUp", "PageDown", "Ctrl+PageDown", "Ctrl+G", "Ctrl+R", "Ctrl+P" };
			string[] modifiers = { "", "Shift+", "Ctrl+", "Ctrl+Shift+" };
			switch (VKey)
			{
				case 0:
					return "Enter";
				case 11:
					return "Ctrl+S";
				case 22:
					return "Shift+Ctrl+0";
				case 94:
					return "Shift+F10";
			}
			if (VKey >= 1 && VKey <= 48)
			{
				return modifiers[(VKey - 1) / 12] + "F" + ((VKey - 1) % 12 + 1);
			}
			if (VKey >= 70 && VKey < 70 + keys.Length)
			{
				return keys[VKey - 70];
			}
			throw new COMException("There is no virtual key " + VKey);
		}

		public GuiComponent FindByPosition(int X, int Y)
		{
			return FindByPosition(X, Y, null);
		}

		/// <summary>
		/// The innermost component whose screen rectangle holds the point, in the topmost window
		/// that holds it.
		/// </summary>
		public GuiComponent FindByPosition(int X, int Y, object Raise)
		{
			for (int i = Items.Count - 1; i >= 0; i--)
			{
				GuiFrameWindowClass window = Items[i] as GuiFrameWindowClass;
				if (window != null && !window.Iconic)
				{
					GuiComponent found = Innermost(window, X, Y);
					if (found != null)
					{
						return found;
					}
				}
			}
			if (IsTrue(Raise))
			{
				throw new COMException("No component of " + Id + " is at " + X + "," + Y);
			}
			return null;
		}

		/// <summary>
		/// Does what the user's line says (see UserAction) and, while recording, raises Change; a
		/// session the line closes ends after that, as in SAP GUI.
		/// </summary>
		public void PerformAction(string line)
		{
			acting = true;
			try
			{
				UserAction.Perform(this, line);
			}
			finally
			{
				acting = false;
				if (closing)
				{
					Close();
				}
			}
		}

		internal void RaiseChange(GuiComponent component, object[] commands)
		{
			GuiSession_ChangeEventHandler change = Change;
			if (record && change != null)
			{
				change(this, component, commands);
			}
		}

		/// <summary>
		/// The screen goes to the server: what was modified is sent and is no longer modified.
		/// </summary>
		internal void Roundtrip()
		{
			busy = true;
			ClearModified(this);
			busy = false;
		}

		internal void CloseWindow(GuiFrameWindowClass window)
		{
			if (window.IdPart == "wnd[0]")
			{
				Close();
			}
			else
			{
				window.Owner.Items.Remove(window);
			}
		}

		/// <summary>
		/// Ends the session: it leaves its connection and raises Destroy.
		/// </summary>
		internal void Close()
		{
			closing = acting;
			if (closed || acting)
			{
				return;
			}
			closed = true;
			Owner.Items.Remove(this);
			GuiSession_DestroyEventHandler destroy = Destroy;
			if (destroy != null)
			{
				destroy(this);
			}
		}

		private void ReadUserActions()
		{
			string line;
			while ((line = Console.In.ReadLine()) != null)
			{
				if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#"))
				{
					continue;
				}
				try
				{
					PerformAction(line);
				}
				catch (Exception e)
				{
					Console.Error.WriteLine(line + ": " + e.Message);
				}
			}
			Close();
		}

		private static void ClearModified(GuiComponentClass component)
		{
			component.Attributes.Remove("Modified");
			foreach (GuiComponentClass child in component.VisibleItems())
			{
				ClearModified(child);
			}
		}

		private static GuiComponent Innermost(GuiVComponentClass component, int x, int y)
		{
			if (x < component.ScreenLeft || x >= component.ScreenLeft + component.Width || y < component.ScreenTop || y >= component.ScreenTop + component.Height)
			{
				return null;
			}
			foreach (GuiComponentClass child in component.VisibleItems())
			{
				if (child is GuiVComponentClass && !(child is GuiTabClass && !((GuiTabClass)child).IsSelected))
				{
					GuiComponent found = Innermost((GuiVComponentClass)child, x, y);
					if (found != null)
					{
						return found;
					}
				}
			}
			return component;
		}
	}
}
