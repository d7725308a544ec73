// Stand-in for SAP GUI Scripting: an input field (also a CTextField, password or OK code field),
// and a label, which has a text field's caret and flags but is not changeable.
using System.Runtime.InteropServices;

namespace Interop.SAPScripting
{
	/// <summary>
	/// An input field: its text can be set while it is changeable and within MaxLength (0 for
	/// no limit); a set marks it modified.
	/// </summary>
	public class GuiTextFieldClass : GuiVComponentClass, GuiTextField
	{
		internal GuiTextFieldClass(string type) : base(type)
		{
		}

		public override string Text
		{
			get { return Value; }
			set
			{
				CheckChangeable();
				if (MaxLength > 0 && value.Length > MaxLength)
				{
					throw new COMException("The text is longer than the " + MaxLength + " characters of " + Id);
				}
				Value = value;
				MarkModified();
			}
		}

		public int MaxLength
		{
			get { return GetInt("MaxLength", 0); }
		}

		public bool Numerical
		{
			get { return GetBool("Numerical", false); }
		}

		public bool Required
		{
			get { return GetBool("Required", false); }
		}

		public bool Highlighted
		{
			get { return GetBool("Highlighted", false); }
		}

		public int CaretPosition
		{
			get { return System.Math.Min(GetInt("CaretPosition", 0), Value.Length); }
			set
			{
				if (value < 0 || value > Value.Length)
				{
					throw new COMException("The caret position " + value + " is outside the text of " + Id);
				}
				Set("CaretPosition", value);
			}
		}

		/// <summary>
		/// Where the text is kept (a table cell keeps it in its table's rows).
		/// </summary>
		internal virtual string Value
		{
			get { return Get("Text", ""); }
			set { Set("Text", value); }
		}
	}
}
