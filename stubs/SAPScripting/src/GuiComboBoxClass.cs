// Stand-in for SAP GUI Scripting: a combo box (a drop-down list of entries).
using System.Collections;
using System.Runtime.InteropServices;

namespace Interop.SAPScripting
{
	/// <summary>
	/// A combo box: its entries (entry lines), each with its Key and Value (a DictionaryEntry),
	/// and the chosen one (attribute Key), which is chosen by key or by value while the combo box
	/// is changeable. Its text is the chosen entry's value.
	/// </summary>
	public class GuiComboBoxClass : GuiVComponentClass
	{
		private ArrayList entries = new ArrayList();

		internal GuiComboBoxClass() : base("GuiComboBox")
		{
		}

		internal override void AddData(string[] fields)
		{
			if (fields[0] != "entry")
			{
				base.AddData(fields);
				return;
			}
			entries.Add(new DictionaryEntry(fields[1], fields.Length > 2 ? fields[2] : ""));
		}

		public GuiComponentCollection Entries
		{
			get { return new GuiComponentCollectionClass(entries); }
		}

		public string Key
		{
			get { return Get("Key", ""); }
			set { Choose(value, true); }
		}

		public string Value
		{
			get
			{
				foreach (DictionaryEntry entry in entries)
				{
					if ((string)entry.Key == Key)
					{
						return (string)entry.Value;
					}
				}
				return "";
			}
			set { Choose(value, false); }
		}

		public override string Text
		{
			get { return Value; }
		}

		public bool Required
		{
			get { return GetBool("Required", false); }
		}

		private void Choose(string text, bool byKey)
		{
			CheckChangeable();
			foreach (DictionaryEntry entry in entries)
			{
				if ((string)(byKey ? entry.Key : entry.Value) == text)
				{
					Set("Key", entry.Key);
					MarkModified();
					return;
				}
			}
			throw new COMException(Id + " has no entry with the " + (byKey ? "key " : "value ") + text);
		}
	}
}
