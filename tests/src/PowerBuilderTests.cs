using System.Collections;
using System.Drawing;
using System.IO;
using Rational.Test.Ft.Domain.Pdf;
using Rational.Test.Ft.Domain.PBWin32;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Vp;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The PowerBuilder Win32 domain's logic on the stand-in windows of stubs/PB (DataWindow d_orders, handle 1, with
	/// its drop-down child d_dept, handle 2; tab controls tab_orders, handle 3, and tab_items,
	/// handle 4), and its DIF parser
	/// on exports of its own.
	/// </summary>
	public class PowerBuilderTests
	{
		private static ArrayList ParseDif(string text)
		{
			string file = Path.GetTempFileName();
			File.WriteAllText(file, text);
			DataInterchangeFormat dif = new DataInterchangeFormat(file);
			dif.parseDIFFile();
			return dif.getParsedData();
		}

		private const string Header = "TABLE\n0,1\n\"\"\nVECTORS\n0,2\n\"\"\nTUPLES\n0,3\n\"\"\nLABEL\n1,0\n\"name\"\nLABEL\n2,0\n\"price\"\nDATA\n0,0\n\"\"\n";

		[Fact]
		public void DifExportIsParsedIntoHeaderAndRows()
		{
			ArrayList data = ParseDif(Header
				+ "-1,0\nBOT\n1,0\n\"Apple \"\"pie\"\"\"\n0,3.5\nV\n"
				+ "-1,0\nBOT\n1,0\n\"Pear\"\n0,4,25\nV\n"
				+ "-1,0\nBOT\n1,0\n\"\"\n0,0\nNA\n"
				+ "-1,0\nBOT\n1,0\n\"\"\"\"\n0,1\nV\n"
				+ "-1,0\nEOD\n");

			Assert.Equal(new[] { "name", "price" }, data[0]);
			Assert.Equal(new[] { "Apple \"pie\"", "3.5" }, data[1]);
			Assert.Equal(new[] { "Pear", "4,25" }, data[2]);
			Assert.Equal(new[] { "", "" }, data[3]);
			Assert.Equal(new[] { "\"", "1" }, data[4]);
			Assert.Equal(5, data.Count);
		}

		[Fact]
		public void MalformedDifExportIsRefused()
		{
			// No DATA section: the header never ends.
			Assert.Throws<IllegalDIFFileException>(() => ParseDif("TABLE\n0,1\n\"\"\nVECTORS\n0,2\n\"\"\n"));
			// A data entry of an unknown kind.
			Assert.Throws<IllegalDIFFileException>(() => ParseDif(Header + "-1,0\nBOT\n2,0\n\"x\"\n-1,0\nEOD\n"));
		}

		[Fact]
		public void DataWindowDataIsReadFromItsDifAndTextExports()
		{
			DataWindowData dif = new DataWindowData((System.IntPtr)1);
			Assert.Equal(new[] { "Plum", "", "Y", "10" }, dif.getDataWindowRow(3));
			Assert.Equal(2, dif.getDataWindowRowIndex("item", "Pear"));
			Assert.Equal("12.5", dif.GetCellData("qty", 2));

			OptionManager.SetOption("pelmevan.pbdatawindow.saveastype", 1);
			try
			{
				DataWindowData text = new DataWindowData((System.IntPtr)1);
				Assert.Equal(4, text.RowCount);
				Assert.Equal(new[] { "Apple pie", "3", "Y", "10" }, text.getDataWindowRow(1));
			}
			finally
			{
				OptionManager.SetOption("pelmevan.pbdatawindow.saveastype", null);
			}
		}

		private static DataWindowObject Item(string name)
		{
			DataWindowObject dwo = new DataWindowObject((System.IntPtr)1);
			dwo.Name = name;
			return dwo;
		}

		[Fact]
		public void DropDownDataIsItsChildDataWindowAsTable()
		{
			DataWindowObject dwo = Item("dept_id");
			DataWindowObjectDropDownProxy proxy = new DataWindowObjectDropDownProxy(new PdfTestDomainImplementation(), null, new DataWindowItem(dwo), dwo);

			ITestData data = proxy.GetTestData("alldata");

			Assert.Equal("[dept_id, dept_name | 10, Fruit | 20, Vegetables]", data.ToString());

			// A list box's selected text is the display value of the item whose code is stored.
			DataWindowObject ship = new DataWindowObject((System.IntPtr)5);
			ship.Name = "ship";
			DataWindowObjectListBoxProxy list = new DataWindowObjectListBoxProxy(new PdfTestDomainImplementation(), null, new DataWindowItem(ship), ship);
			Assert.Equal("\"Sea\"", list.GetTestData("selectedText").ToString());
		}

		[Fact]
		public void ItemsAreRecognisedByClassEditStyleAndIndexAmongTheirKind()
		{
			DataWindowObject qty = Item("qty");
			DataWindowObjectTextProxy text = new DataWindowObjectTextProxy(new PdfTestDomainImplementation(), null, new DataWindowItem(qty), qty);
			Hashtable properties = text.GetRecognitionProperties();

			Assert.Equal("pbdwedit", properties[".class"]);
			Assert.Equal(1, properties[".classIndex"]);
			Assert.Equal("qty", properties[".name"]);
			Assert.Equal("edit", properties[".editstyle"]);
			Assert.Equal(75, text.GetRecognitionPropertyWeight(".editstyle"));
			Assert.Equal(50, text.GetRecognitionPropertyWeight(".classIndex"));

			// The check box's state is its first row's value against its On value, found by
			// name when its database name is no column of the data.
			DataWindowObject paid = Item("paid");
			DataWindowObjectCheckBoxProxy checkBox = new DataWindowObjectCheckBoxProxy(new PdfTestDomainImplementation(), null, new DataWindowItem(paid), paid);
			Assert.Equal(0, checkBox.GetRecognitionProperties()[".classIndex"]);
			Assert.Equal("true", checkBox.GetProperty("checked"));
			DataWindowObject unpaid = new DataWindowObject((System.IntPtr)6); // no data row
			unpaid.Name = "paid";
			Assert.Equal("false", new DataWindowObjectCheckBoxProxy(new PdfTestDomainImplementation(), null, new DataWindowItem(unpaid), unpaid).GetProperty("checked"));
		}
	
		/// <summary>
		/// The tab control as the Pdf domain makes it for a PowerBuilder tab window, with the
		/// arguments it would record for a click at a point.
		/// </summary>
		private class Tabs : Rational.Test.Ft.Domain.PBWin32.TabControlProxy
		{
			public Tabs(int handle = 3) : base(new PdfTestDomainImplementation(), null, new PdfDomainTests.Control("PBTabControl32_100", "|PBTabControl32_100#0") { HWND = (System.IntPtr)handle })
			{
			}

			public string ArgumentAt(int x)
			{
				return GetActionArgs(new Point(x, 10))[0].ToString();
			}
		}

		[Fact]
		public void TabClicksAreRecordedByCaptionWithItsOccurrenceOrByIndex()
		{
			Tabs tabs = new Tabs();
			Assert.Equal("atText(\"Items\")", tabs.ArgumentAt(100));
			Assert.Equal("atText(\"Orders\")", tabs.ArgumentAt(10));
			Assert.Equal("atText(\"Orders\", 1)", tabs.ArgumentAt(170));
			Assert.Equal("atIndex(3)", tabs.ArgumentAt(250));
		}

		[Fact]
		public void TabDataIsItsCaptionsAndTheSelectedOne()
		{
			Tabs tabs = new Tabs();
			Assert.Equal("[Orders, Items, Orders, ]", tabs.GetTestData("tab list").ToString());
			Assert.Equal("[Items]", tabs.GetTestData("selected").ToString());
			Assert.Equal("[]", new Tabs(4).GetTestData("selected").ToString()); // tab_items, none selected
		}
	}
}
