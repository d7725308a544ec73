using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using Rational.Test.Ft.Script;

namespace Rational.Test.Ft.Sys.Graphical
{
	/// <summary>
	/// The screen the application is shown on: emits real mouse input at screen points. Here that
	/// is X11 input, sent with xdotool to the display in DISPLAY.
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
			ProcessStartInfo start = new ProcessStartInfo("xdotool", string.Join(" ", (string[])args.ToArray(typeof(string))));
			start.UseShellExecute = false;
			using (Process xdotool = Process.Start(start))
			{
				xdotool.WaitForExit();
				if (xdotool.ExitCode != 0)
					throw new UnableToPerformActionException("xdotool " + start.Arguments + " failed");
			}
		}
	}
}
