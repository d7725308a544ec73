/*
 * Exercises the Pdf domain with no live desktop. A fake IWinControl stands in for Win32 and
 * accessible controls, and the domain is loaded with the Pdf.proxies list read from the test
 * output folder. The tests check which proxy class GetProxy returns for a role, state or window
 * class, and which proxies are reused. They also cover which proxies stay out of the object map,
 * the reader window's recognition properties and weights, and that Win32Object's and
 * AccessibilityObject's static setup runs.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using Rational.Test.Ft;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Domain.Pdf;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Object.Library;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The Pdf domain's logic that needs no Windows: the choice of proxy by its shipped proxy
	/// list, which objects are mapped, the reader window's properties and recognition data, and
	/// the property tables of Win32 and MSAA controls.
	/// </summary>
	public class PdfDomainTests
	{
		/// <summary>
		/// A control as Win32Object and AccessibilityObject present one (no window here, so the
		/// domain makes no Win32 call for it).
		/// </summary>
		internal class Control : IWinControl
		{
			/// <summary>
			/// This is object rather than string to match IWinControl; the tests always store a
			/// string, and AccessibleRole casts it back.
			/// </summary>
			public object ClassName { get; set; }
			public string ControlTypeName { get; set; }
			public string Name { get; set; }
			public bool IsTopLevelControl { get; set; }
			/// <summary>
			/// Backs GetProperty and SetProperty; tests write class, role and state entries here to
			/// steer which proxy the domain picks.
			/// </summary>
			public Hashtable Properties = new Hashtable();

			public Control(string className, string controlTypeName)
			{
				ClassName = className;
				ControlTypeName = controlTypeName;
				// The class is stored as a property too, so a GetProperty call for the class finds
				// it instead of throwing.
				Properties[PropertyNames.PROPERTY_CLASS] = className;
			}

			public object GetProperty(string propertyName)
			{
				// A missing name throws PropertyNotFoundException instead of returning null, so
				// code that catches it sees the absent case.
				if (!Properties.Contains(propertyName))
					throw new PropertyNotFoundException(propertyName);
				return Properties[propertyName];
			}

			public IWinControl Parent { get { return null; } }
			public Rectangle Rectangle { get { return Rectangle.Empty; } }
			public bool Enabled { get { return true; } }
			public bool Visible { get { return true; } }
			public bool HasFocus { get { return false; } }
			public IntPtr HWND { get; set; }
			/// <summary>
			/// With HasWindow false and WindowHandle zero, the fake offers no handle, so all the
			/// domain learns comes from the members the tests set.
			/// </summary>
			public bool HasWindow { get { return false; } }
			public IWinControl[] Children { get { return new IWinControl[0]; } }
			public IWinControl Owner { get { return null; } }
			public string Text { get { return null; } }
			public bool IsIconified { get { return false; } }
			public bool IsMaximized { get { return false; } }
			public bool IsSubitem { get { return false; } }
			/// <summary>
			/// Controls made by Accessible use a role such as ".Text" as their class, so the role
			/// reads back that same string.
			/// </summary>
			public string AccessibleRole { get { return (string)ClassName; } }
			public bool IsPopup { get { return false; } }
			/// <summary>
			/// UniqueId and GetUsableName both return Name, so setting Name in a test changes them
			/// as well.
			/// </summary>
			public string UniqueId { get { return Name; } }
			public bool IsWin32ParentTheDesktop { get { return false; } }
			public int ProcessID { get { return 0; } }
			public long Id { get { return 0; } }
			public IWinControl GetChildAtPoint(Point pt) { return null; }
			public Point PointToScreen(Point pt) { return pt; }
			public void BringToFront() { }
			public void Close() { }
			public void Maximize() { }
			public void Minimize() { }
			public void Restore() { }
			public string[] GetSupportedProperties() { return new string[0]; }
			public void SetProperty(string propertyName, object propertyValue) { Properties[propertyName] = propertyValue; }
			public IWinControl AccessibleParent { get { return null; } }
			public IntPtr WindowHandle { get { return IntPtr.Zero; } }
			public IWinControl[] AccessibleChildren { get { return new IWinControl[0]; } }
			public bool IsReallyVisible { get { return true; } }
			public string GetUsableName() { return Name; }
			public int Index { get { return 0; } }
			public object AccessibilityId { get { return null; } }
			public int TID { get { return 0; } }
			public IntPtr GetWindow() { return IntPtr.Zero; }
			/// <summary>
			/// This is null unless a test sets the role property, as the object-map test does with
			/// numeric roles.
			/// </summary>
			public object Role { get { return Properties[PropertyNames.PROPERTY_ROLE]; } }
			public bool Invalid { get { return false; } }
		}

		/// <summary>
		/// An accessible object of that role (".Role") and MSAA state.
		/// </summary>
		private static Control Accessible(string role, int state)
		{
			Control control = new Control(role, role);
			// The state is stored as a bit set; with 0x40 in it, the same .Text role gets a
			// different proxy below.
			control.Properties[PropertyNames.PROPERTY_STATE] = state;
			return control;
		}

		/// <summary>
		/// A window of that class, with the type name Win32Object gives it.
		/// </summary>
		private static Control Window(string windowClass)
		{
			// The type name joins a delimiter, the class, a second delimiter and a style value
			// passed through as is.
			return new Control(windowClass, Delimiters.roleAndClassDelimiter + windowClass + Delimiters.classAndstyleDelimiter + "1342177280");
		}

		/// <summary>
		/// The domain as ft loads it, with its shipped proxy list.
		/// </summary>
		private static PdfTestDomainImplementation Domain()
		{
			PdfTestDomainImplementation domain = new PdfTestDomainImplementation();
			// Pdf.proxies must sit beside the test assembly; its entries reach RegisterProxies as
			// an enumerator.
			domain.RegisterProxies(Proxy2.ReadProxyList(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Pdf.proxies")).GetEnumerator());
			return domain;
		}

		[Fact]
		public void ProxyListPicksProxiesByRoleAndWindowClassWithTheirFallbacks()
		{
			PdfTestDomainImplementation domain = Domain();
			// Role names carry a leading dot, and for .Text the state bits alone choose between
			// editable and form text proxies.
			Assert.IsType<OutlineProxy>(domain.GetProxy(Accessible(".Outline", 0)));
			Assert.IsType<PdfEditableTextProxy>(domain.GetProxy(Accessible(".Text", 0)));
			Assert.IsType<PdfFormTextProxy>(domain.GetProxy(Accessible(".Text", 0x40)));
			Assert.IsType<PdfFormTextProxy>(domain.GetProxy(Accessible(".Text", 0x40 | 0x100000))); // read-only and focusable
			Assert.IsType<TreeViewProxy>(domain.GetProxy(Window("SysTreeView32")));
			// A WinForms-style class is expected to resolve to MappableProxy, and pbdw125 to the
			// PBWin32 DataWindowProxy, a proxy from outside the Pdf namespace.
			Assert.IsType<MappableProxy>(domain.GetProxy(Window("WindowsForms10.BUTTON.app3")));
			Assert.IsType<TopLevelWindowProxy>(domain.GetProxy(Window("Static")));
			Assert.IsType<Rational.Test.Ft.Domain.PBWin32.DataWindowProxy>(domain.GetProxy(Window("pbdw125")));
			Control unnamedBar = Window("ScrollBar");
			unnamedBar.Name = ""; // its orientation comes from its parts
			Assert.IsType<ScrollBarProxy>(domain.GetProxy(unnamedBar));
			Control unknownTop = Window("AcrobatSDIWindow");
			unknownTop.IsTopLevelControl = true;
			// An unknown class still gets TopLevelWindowProxy once it is marked top level.
			Assert.IsType<TopLevelWindowProxy>(domain.GetProxy(unknownTop));
		}

		[Fact]
		public void ControlsKeepTheirProxyButPdfContentGetsANewOne()
		{
			PdfTestDomainImplementation domain = Domain();
			Control tree = Window("SysTreeView32");
			Control cell = Accessible(".Cell", 0);
			// The window control gets the same proxy instance on both calls, while the cell gets a
			// new one each time.
			Assert.Same(domain.GetProxy(tree), domain.GetProxy(tree));
			Assert.NotSame(domain.GetProxy(cell), domain.GetProxy(cell));
		}

		[Fact]
		public void WithoutAProxyListTheBuiltInRoleTableIsUsed()
		{
			PdfTestDomainImplementation domain = new PdfTestDomainImplementation();
			// With a null enumerator, RegisterProxies falls back to a role table built into the
			// domain, which covers .Pushbutton and .Titlebar.
			domain.RegisterProxies(null);
			Assert.IsType<ButtonProxy>(domain.GetProxy(Accessible(".Pushbutton", 0)));
			Assert.IsType<WinNamedAALocationProxy>(domain.GetProxy(Accessible(".Titlebar", 0)));
		}

		[Fact]
		public void PanesGroupsAndDocumentNamesStayOutOfTheObjectMap()
		{
			PdfTestDomainImplementation domain = Domain();
			Control button = Window("BUTTON");
			// Both controls share the BUTTON class and differ only in role, which alone decides
			// ShouldBeMapped here.
			button.Properties[PropertyNames.PROPERTY_ROLE] = 43;
			Control pane = Window("BUTTON");
			pane.Properties[PropertyNames.PROPERTY_ROLE] = 10;
			Control documentName = Accessible(".Statictext", 0);
			documentName.Properties[PropertyNames.PROPERTY_ROLE] = 41;
			// This static text, whose Name is a document file name, is expected to stay unmapped
			// as well.
			documentName.Name = "Manual.pdf";
			Assert.True(domain.GetProxy(button).ShouldBeMapped());
			Assert.False(domain.GetProxy(pane).ShouldBeMapped());
			Assert.False(domain.GetProxy(documentName).ShouldBeMapped());
		}

		[Fact]
		public void ReaderWindowIsRecognizedByItsClassTitleAndMode()
		{
			Control reader = Window("Static");
			reader.Name = "C:\\Docs\\Manual.PDF - Reader";
			ProxyTestObject proxy = Domain().GetProxy(reader);
			Hashtable properties = proxy.GetRecognitionProperties();
			Assert.Equal("PdfTopLevelWindow", properties[".class"]);
			// The title is expected lowercased, with the folder path dropped.
			Assert.Equal("manual.pdf - reader", properties[".title"]);
			Assert.Equal("Browser", properties[".pdfMode"]);
			// Only properties the recognition manager knows carry a weight: .title weighs 90,
			// while asking for .help throws.
			Assert.Equal(90, proxy.GetRecognitionPropertyWeight(".title"));
			Assert.Throws<RecognitionAttributesManagerException>(() => proxy.GetRecognitionPropertyWeight(".help"));
		}

		[Fact]
		public void EveryPropertyOfWin32AndAccessibleObjectsHasItsHandler()
		{
			// Forcing the static constructors runs their setup now, so any exception it throws
			// fails this test; the supported list must then hold the screen rectangle.
			RuntimeHelpers.RunClassConstructor(typeof(Win32Object).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(AccessibilityObject).TypeHandle);
			Assert.Contains(PropertyNames.PROPERTY_SCREENRECT, AccessibilityObject.supportedProperties);
		}
	}
}
