// Stand-in for SAP GUI Scripting: a component shown on the screen.
using System.Reflection;
using System.Runtime.InteropServices;

namespace Interop.SAPScripting
{
	/// <summary>
	/// A visual component: its text, its place (Left and Top relative to its parent, the screen
	/// position added up from them; a window's are on the screen) and its state. Its Text is
	/// read-only unless an input field says otherwise.
	/// </summary>
	public class GuiVComponentClass : GuiComponentClass, GuiVComponent
	{
		internal GuiVComponentClass(string type) : base(type)
		{
		}

		public virtual string Text
		{
			get { return Get("Text", ""); }
			set { throw new COMException("The text of a " + Type + " cannot be changed"); }
		}

		public virtual int Left
		{
			get { return GetInt("Left", 0); }
		}

		public virtual int Top
		{
			get { return GetInt("Top", 0); }
		}

		public virtual int Width
		{
			get { return GetInt("Width", 0); }
		}

		public virtual int Height
		{
			get { return GetInt("Height", 0); }
		}

		public int ScreenLeft
		{
			get { return (Owner is GuiVComponentClass && !(this is GuiFrameWindowClass) ? ((GuiVComponentClass)Owner).ScreenLeft : 0) + Left; }
		}

		public int ScreenTop
		{
			get { return (Owner is GuiVComponentClass && !(this is GuiFrameWindowClass) ? ((GuiVComponentClass)Owner).ScreenTop : 0) + Top; }
		}

		public string Tooltip
		{
			get { return Get("Tooltip", ""); }
		}

		public virtual bool Changeable
		{
			get { return GetBool("Changeable", true); }
		}

		/// <summary>
		/// Whether the value was changed since the last round trip to the server.
		/// </summary>
		public bool Modified
		{
			get { return GetBool("Modified", false); }
		}

		public string IconName
		{
			get { return Get("IconName", ""); }
		}

		public void SetFocus()
		{
			GuiFrameWindowClass window = Window;
			if (window != null)
			{
				window.Focus = this;
			}
		}

		/// <summary>
		/// Opens a container's context menu, if it has one.
		/// </summary>
		public void ShowContextMenu()
		{
			if (this is GuiVContainerClass)
			{
				((GuiVContainerClass)this).OpenContextMenu();
			}
		}

		/// <summary>
		/// The component's simple properties, each as a collection {"GPR", name, value}.
		/// </summary>
		public GuiCollection DumpState(string InnerObject)
		{
			if (!string.IsNullOrEmpty(InnerObject))
			{
				throw new COMException("A " + Type + " has no inner object " + InnerObject);
			}
			GuiCollectionClass dump = new GuiCollectionClass();
			foreach (PropertyInfo property in GetType().GetProperties())
			{
				if (property.GetIndexParameters().Length == 0 && (property.PropertyType == typeof(string) || property.PropertyType.IsPrimitive))
				{
					GuiCollectionClass entry = new GuiCollectionClass();
					entry.Add("GPR");
					entry.Add(property.Name);
					entry.Add(property.GetValue(this, null));
					dump.Add(entry);
				}
			}
			return dump;
		}

		/// <summary>
		/// Turns the red frame SAP draws around a visualized component on or off.
		/// </summary>
		public bool Visualize(bool On, string InnerObject)
		{
			Set("Visualized", On);
			return true;
		}

		internal GuiFrameWindowClass Window
		{
			get { return this is GuiFrameWindowClass ? (GuiFrameWindowClass)this : Owner is GuiVComponentClass ? ((GuiVComponentClass)Owner).Window : null; }
		}

		internal void CheckChangeable()
		{
			if (!Changeable)
			{
				throw new COMException(Id + " cannot be changed");
			}
		}

		internal void MarkModified()
		{
			Set("Modified", true);
		}
	}
}
