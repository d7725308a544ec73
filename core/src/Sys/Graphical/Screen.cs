using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using Rational.Test.Ft.Script;

namespace Rational.Test.Ft.Sys.Graphical
{
	/// <summary>
	/// The screen the application is shown on: emits real mouse input at screen points. Here that
	/// is X11 input, sent with xdotool to the display in DISPLAY; on Windows the same input goes
	/// through user32 (SendInput).
	/// </summary>
	public class Screen
	{
		private static Screen screen = new Screen();

		public static Screen Get()
		{
			return screen;
		}

		public void Click(System.Drawing.Point point)
		{
			Click(MouseModifiers.Left(), point);
		}

		public void Click(MouseModifiers modifiers, System.Drawing.Point point)
		{
			NClick(1, modifiers, point);
		}

		public void DoubleClick(MouseModifiers modifiers, System.Drawing.Point point)
		{
			NClick(2, modifiers, point);
		}

		public void NClick(int clickCount, MouseModifiers modifiers, System.Drawing.Point point)
		{
			ArrayList args = MoveTo(point);
			Press(args, "keydown", modifiers);
			args.Add("click");
			args.Add("--repeat");
			args.Add(clickCount.ToString());
			args.Add(Button(modifiers));
			Press(args, "keyup", modifiers);
			Emit(args);
		}

		/// <summary>
		/// Presses at the first point, moves to the second and releases there.
		/// </summary>
		public void Drag(MouseModifiers modifiers, System.Drawing.Point from, System.Drawing.Point to)
		{
			NClickDrag(1, modifiers, from, to);
		}

		/// <summary>
		/// Clicks clickCount - 1 times at the first point, then drags from there to the second.
		/// </summary>
		public void NClickDrag(int clickCount, MouseModifiers modifiers, System.Drawing.Point from, System.Drawing.Point to)
		{
			ArrayList args = MoveTo(from);
			Press(args, "keydown", modifiers);
			if (clickCount > 1)
			{
				args.Add("click");
				args.Add("--repeat");
				args.Add((clickCount - 1).ToString());
				args.Add(Button(modifiers));
			}
			args.Add("mousedown");
			args.Add(Button(modifiers));
			// Several small moves, so that the application sees the drag start before the drop.
			for (int step = 1; step <= 4; step++)
			{
				args.Add("mousemove");
				args.Add((from.X + (to.X - from.X) * step / 4).ToString());
				args.Add((from.Y + (to.Y - from.Y) * step / 4).ToString());
			}
			args.Add("mouseup");
			args.Add(Button(modifiers));
			Press(args, "keyup", modifiers);
			Emit(args);
		}

		/// <summary>
		/// A drag whose end is a point of the screen.
		/// </summary>
		public void DragToScreenPoint(MouseModifiers modifiers, System.Drawing.Point from, System.Drawing.Point screenPoint)
		{
			Drag(modifiers, from, screenPoint);
		}

		public void NClickDragToScreenPoint(int clickCount, MouseModifiers modifiers, System.Drawing.Point from, System.Drawing.Point screenPoint)
		{
			NClickDrag(clickCount, modifiers, from, screenPoint);
		}

		/// <summary>
		/// Moves the mouse to the point and rests it there for the delay (in seconds).
		/// </summary>
		public void Hover(double secondDelay, System.Drawing.Point point)
		{
			MouseMove(point);
			System.Threading.Thread.Sleep((int)(secondDelay * 1000));
		}

		public void MouseMove(System.Drawing.Point point)
		{
			Emit(MoveTo(point));
		}

		/// <summary>
		/// Moves the mouse with the modifiers' keys held; the buttons stay up.
		/// </summary>
		public void MouseMove(MouseModifiers modifiers, System.Drawing.Point point)
		{
			ArrayList args = new ArrayList();
			Press(args, "keydown", modifiers);
			args.AddRange(MoveTo(point));
			Press(args, "keyup", modifiers);
			Emit(args);
		}

		/// <summary>
		/// Moves the mouse to the point, then presses the modifiers' keys and button there
		/// ("mousedown"), or releases them ("mouseup"), or neither (null).
		/// </summary>
		public void MouseEvent(string buttonCommand, MouseModifiers modifiers, System.Drawing.Point point)
		{
			ArrayList args = MoveTo(point);
			if (buttonCommand == "mousedown")
				Press(args, "keydown", modifiers);
			if (buttonCommand != null)
			{
				args.Add(buttonCommand);
				args.Add(Button(modifiers));
			}
			if (buttonCommand == "mouseup")
				Press(args, "keyup", modifiers);
			Emit(args);
		}

		/// <summary>
		/// The bounds of the whole screen.
		/// </summary>
		public Rectangle GetScreenRectangle()
		{
			return SystemInformation.VirtualScreen;
		}

		/// <summary>
		/// Types the keys; when interpreted, {NAME} stands for a named key (an X key name, or
		/// ENTER, TAB, ESC, BKSP, DEL).
		/// </summary>
		public void KeyEmit(string keys, bool interpret)
		{
			ArrayList args = new ArrayList();
			string[] parts = interpret ? Regex.Split(keys, "({[^}]+})") : new string[] { keys };
			foreach (string part in parts)
			{
				if (part.Length == 0)
					continue;
				bool named = interpret && part.StartsWith("{") && part.EndsWith("}") && part.Length > 2;
				args.Add(named ? "key" : "type");
				args.Add(named ? KeyName(part.Substring(1, part.Length - 2)) : "\"" + part.Replace("\"", "\\\"") + "\"");
			}
			Emit(args);
		}

		private static string KeyName(string name)
		{
			switch (name.ToUpper())
			{
				case "ENTER": return "Return";
				case "TAB": return "Tab";
				case "ESC": return "Escape";
				case "BKSP": return "BackSpace";
				case "DEL": return "Delete";
				default: return name;
			}
		}

		private static ArrayList MoveTo(System.Drawing.Point point)
		{
			return new ArrayList(new string[] { "mousemove", point.X.ToString(), point.Y.ToString() });
		}

		private static string Button(MouseModifiers modifiers)
		{
			int bitmap = modifiers.GetBitmap();
			return (bitmap & MouseModifiers.RIGHT) != 0 ? "3" : (bitmap & MouseModifiers.MIDDLE) != 0 ? "2" : "1";
		}

		private static void Press(ArrayList args, string command, MouseModifiers modifiers)
		{
			int bitmap = modifiers.GetBitmap();
			string[] keys = { (bitmap & MouseModifiers.SHIFT) != 0 ? "shift" : null, (bitmap & MouseModifiers.CTRL) != 0 ? "ctrl" : null, (bitmap & MouseModifiers.ALT) != 0 ? "alt" : null };
			foreach (string key in keys)
				if (key != null)
				{
					args.Add(command);
					args.Add(key);
				}
		}

		private static void Emit(ArrayList args)
		{
			if (Environment.OSVersion.Platform == PlatformID.Win32NT)
			{
				SendInput(args);
				return;
			}
			ProcessStartInfo start = new ProcessStartInfo("xdotool", string.Join(" ", (string[])args.ToArray(typeof(string))));
			start.UseShellExecute = false;
			using (Process xdotool = Process.Start(start))
			{
				xdotool.WaitForExit();
				if (xdotool.ExitCode != 0)
					throw new UnableToPerformActionException("xdotool " + start.Arguments + " failed");
			}
		}

		/// <summary>
		/// The xdotool commands of the arguments as Windows input events, sent in one SendInput.
		/// </summary>
		private static void SendInput(ArrayList args)
		{
			ArrayList inputs = new ArrayList();
			Rectangle desk = SystemInformation.VirtualScreen;
			for (int i = 0; i < args.Count; i++)
			{
				string command = (string)args[i];
				if (command == "mousemove")
				{
					int x = int.Parse((string)args[++i]), y = int.Parse((string)args[++i]);
					inputs.Add(MouseInput(Win32Layer.MOUSEEVENTF_MOVE | Win32Layer.MOUSEEVENTF_ABSOLUTE | Win32Layer.MOUSEEVENTF_VIRTUALDESK,
						(x - desk.Left) * 65535 / (desk.Width - 1), (y - desk.Top) * 65535 / (desk.Height - 1)));
				}
				else if (command == "keydown" || command == "keyup" || command == "key")
				{
					// a combination such as ctrl+a: its keys down in order, then up in reverse
					string[] keys = ((string)args[++i]).Split('+');
					if (command != "keyup")
						foreach (string key in keys)
							inputs.Add(KeyInput(VirtualKey(key), 0, 0));
					if (command != "keydown")
						for (int k = keys.Length - 1; k >= 0; k--)
							inputs.Add(KeyInput(VirtualKey(keys[k]), 0, Win32Layer.KEYEVENTF_KEYUP));
				}
				else if (command == "type")
				{
					string text = (string)args[++i];
					foreach (char c in text.Substring(1, text.Length - 2).Replace("\\\"", "\""))
					{
						inputs.Add(KeyInput(0, c, Win32Layer.KEYEVENTF_UNICODE));
						inputs.Add(KeyInput(0, c, Win32Layer.KEYEVENTF_UNICODE | Win32Layer.KEYEVENTF_KEYUP));
					}
				}
				else
				{
					// click --repeat n button, mousedown button, mouseup button
					int count = command == "click" ? int.Parse((string)args[i += 2]) : 1;
					int button = int.Parse((string)args[++i]);
					int down = button == 3 ? Win32Layer.MOUSEEVENTF_RIGHTDOWN : button == 2 ? Win32Layer.MOUSEEVENTF_MIDDLEDOWN : Win32Layer.MOUSEEVENTF_LEFTDOWN;
					for (int n = 0; n < count; n++)
					{
						if (command != "mouseup")
							inputs.Add(MouseInput(down, 0, 0));
						if (command != "mousedown")
							inputs.Add(MouseInput(down * 2, 0, 0)); // a button's UP flag is twice its DOWN flag
					}
				}
			}
			Win32Layer.Input[] events = (Win32Layer.Input[])inputs.ToArray(typeof(Win32Layer.Input));
			if (Win32Layer.SendInput(events.Length, events, Marshal.SizeOf(typeof(Win32Layer.Input))) != events.Length)
				throw new UnableToPerformActionException("SendInput failed");
		}

		private static ushort VirtualKey(string key)
		{
			// an X key name: a digit is its key (D1), not that virtual key; Page_Up is PageUp
			key = key.Length == 1 && char.IsDigit(key[0]) ? "D" + key : key.Replace("_", "");
			return (ushort)(key == "shift" ? Keys.ShiftKey : key == "ctrl" ? Keys.ControlKey : key == "alt" ? Keys.Menu : key == "BackSpace" ? Keys.Back : (Keys)Enum.Parse(typeof(Keys), key, true));
		}

		private static Win32Layer.Input MouseInput(int flags, int x, int y)
		{
			Win32Layer.Input input = new Win32Layer.Input();
			input.type = Win32Layer.INPUT_MOUSE;
			input.data.mouse.dwFlags = flags;
			input.data.mouse.dx = x;
			input.data.mouse.dy = y;
			return input;
		}

		private static Win32Layer.Input KeyInput(ushort virtualKey, ushort character, int flags)
		{
			Win32Layer.Input input = new Win32Layer.Input();
			input.type = Win32Layer.INPUT_KEYBOARD;
			input.data.keyboard.wVk = virtualKey;
			input.data.keyboard.wScan = character;
			input.data.keyboard.dwFlags = flags;
			return input;
		}
	}
}
