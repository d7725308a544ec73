using System;
using System.Collections;
using System.Text.RegularExpressions;
using System.Reflection;
using Rational.Test.Ft;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Sys.Graphical;

namespace Rational.Test.Ft.Domain.Pdf
{
	/// <summary>
	/// This object maps widget class names to proxy classes.
	/// This object will create a proxy (instance of the approriate proxy)
	/// for a given testobejct.
	/// </summary>
	public class PdfProxyMap
	{
		/// <summary>
		/// Key used for the generic PDF window class; the default map sends it to GuiProxy.
		/// </summary>
		public const string DEFAULTWINCLASS				= "Pdf.PDF";


		/// <summary>
		/// Assigns control class names to proxies.
		/// This allows for replacing proxies with different versions,
		/// as well as mapping multiple control classes to the 
		/// same proxy.
		/// </summary>
		public Hashtable classmap							= null;
		/// <summary>
		/// Parameter types every proxy constructor must accept, in this order: domain, channel,
		/// control. Set in the list constructor only.
		/// </summary>
		public Type[] proxyConstructorSignature				= null;
		public RegisteredObjects registeredObjects			= null;
		static FtDebug debug								= new FtDebug("PdfProxyMap");

		/// <summary>
		/// Leaves classmap, the signature and registeredObjects null, so GetProxy on this instance
		/// fails until they are set.
		/// </summary>
		public PdfProxyMap()
		{}
		
		/// <summary>
		/// Constructor that takes a list or array list of proxies, the 
		/// classmap will be made up of just those connected classes.
		/// </summary>
		/// <param name="proxies"></param>
		public PdfProxyMap(IEnumerator proxies)
		{
			// Taken from the running test context, so this constructor needs a test context to be
			// active.
			registeredObjects			= TestContext.GetRunningTestContext().GetRegisteredObjects();
			classmap					= new Hashtable(100);
			InitializeProxyClassMap(proxies);

			proxyConstructorSignature = new Type[] {typeof(PdfTestDomainImplementation),typeof(IChannel),typeof(IWinControl)};
		}


		/// <summary>
		/// Intialize the class to proxy class mapping, this is used by
		/// the getProxy call.
		/// </summary>
		private void InitializeProxyClassMap(IEnumerator proxies) {
			// A null enumerator means no proxies were registered, so the built-in role table below
			// is used instead.
			if(proxies != null) {
				while(proxies.MoveNext()) {
					// Every element must be a Proxy2, or the cast throws and the map is left
					// partly filled.
					Proxy2 proxy = (Proxy2) proxies.Current;
					ArrayList classes = proxy.GetClasses();
					int size = classes.Count;
					String proxyName = proxy.GetProxy();
					for(int i=0;i<size;i++) {
						// Hashtable.Add throws on a duplicate key, so a class named by two proxies
						// stops initialisation.
						classmap.Add((String) classes[i],proxyName);
						debug.Debug("\tclass["+ (String) classes[i] 
										 +"] proxy["+
										 proxyName +"]");
					}
				}
			}
			else {
				// Role keys start with a dot so they never clash with plain window class names
				// such as BUTTON.
				classmap.Add(DEFAULTWINCLASS,	"Rational.Test.Ft.Domain.Pdf.GuiProxy");

				classmap.Add(".Titlebar",		"Rational.Test.Ft.Domain.Pdf.WinNamedAALocationProxy");
				classmap.Add(".Menubar",		"Rational.Test.Ft.Domain.Pdf.GuiProxy");
				classmap.Add(".Scrollbar",	    "Rational.Test.Ft.Domain.Pdf.ScrollBarProxy");
				classmap.Add(".Grip",			"Rational.Test.Ft.Domain.Pdf.GuiProxy");
				classmap.Add(".Sound",			"Rational.Test.Ft.Domain.Pdf.GuiProxy");
				classmap.Add(".Cursor",		    "Rational.Test.Ft.Domain.Pdf.GuiProxy");
				classmap.Add(".Caret",			"Rational.Test.Ft.Domain.Pdf.GuiProxy");
				classmap.Add(".Alert",			"Rational.Test.Ft.Domain.Pdf.GuiProxy");
				classmap.Add(".Window",		    "Rational.Test.Ft.Domain.Pdf.TopLevelWindowProxy");
				classmap.Add(".Client",		    "Rational.Test.Ft.Domain.Pdf.GuiProxy");
				classmap.Add(".Menupopup",		"Rational.Test.Ft.Domain.Pdf.GuiProxy");
				classmap.Add(".Menuitem",		"Rational.Test.Ft.Domain.Pdf.GuiProxy");
				classmap.Add(".Tooltip",		"Rational.Test.Ft.Domain.Pdf.GuiProxy");
				classmap.Add(".Application",	"Rational.Test.Ft.Domain.Pdf.GuiProxy");
				classmap.Add(".Document",		"Rational.Test.Ft.Domain.Pdf.GuiProxy");
				classmap.Add(".Pane",			"Rational.Test.Ft.Domain.Pdf.GuiProxy");
				classmap.Add(".Chart",			"Rational.Test.Ft.Domain.Pdf.GuiProxy");
				classmap.Add(".Dialog",		    "Rational.Test.Ft.Domain.Pdf.GuiProxy");
				classmap.Add(".Border",		    "Rational.Test.Ft.Domain.Pdf.GuiProxy");
				classmap.Add(".Grouping",		"Rational.Test.Ft.Domain.Pdf.GuiProxy");
				classmap.Add(".Separator",		"Rational.Test.Ft.Domain.Pdf.GuiProxy");
				classmap.Add(".Toolbar",		"Rational.Test.Ft.Domain.Pdf.GuiProxy");
				classmap.Add(".Statusbar",		"Rational.Test.Ft.Domain.Pdf.GuiProxy");
				classmap.Add(".Table",			"Rational.Test.Ft.Domain.Pdf.GuiProxy");
				classmap.Add(".Columnheader",	"Rational.Test.Ft.Domain.Pdf.GuiProxy");
				classmap.Add(".Rowheader",		"Rational.Test.Ft.Domain.Pdf.GuiProxy");
				classmap.Add(".Column",		    "Rational.Test.Ft.Domain.Pdf.GuiProxy");
				classmap.Add(".Row",			"Rational.Test.Ft.Domain.Pdf.GuiProxy");
				classmap.Add(".Cell",			"Rational.Test.Ft.Domain.Pdf.GuiProxy");
				classmap.Add(".Link",			"Rational.Test.Ft.Domain.Pdf.GuiProxy");
				classmap.Add(".Helpballoon",	"Rational.Test.Ft.Domain.Pdf.GuiProxy");
				classmap.Add(".Character",		"Rational.Test.Ft.Domain.Pdf.GuiProxy");
				classmap.Add(".List",			"Rational.Test.Ft.Domain.Pdf.GuiProxy");
				classmap.Add(".Listitem",		"Rational.Test.Ft.Domain.Pdf.GuiProxy");
				classmap.Add(".Outline",		"Rational.Test.Ft.Domain.Pdf.OutlineProxy");
				classmap.Add(".Outlineitem",	"Rational.Test.Ft.Domain.Pdf.GuiProxy");
				classmap.Add(".Pagetab",		"Rational.Test.Ft.Domain.Pdf.GuiProxy");
				classmap.Add(".Propertypage",	"Rational.Test.Ft.Domain.Pdf.GuiProxy");
				classmap.Add(".Indicator",		"Rational.Test.Ft.Domain.Pdf.GuiProxy");
				classmap.Add(".Graphic",		"Rational.Test.Ft.Domain.Pdf.GuiProxy");
				classmap.Add(".Statictext",	    "Rational.Test.Ft.Domain.Pdf.GuiProxy");
				classmap.Add(".Text",			"Rational.Test.Ft.Domain.Pdf.GuiProxy");
				
				classmap.Add(".Pushbutton",	    "Rational.Test.Ft.Domain.Pdf.ButtonProxy");
				classmap.Add(".Checkbutton",	"Rational.Test.Ft.Domain.Pdf.GuiProxy");
				classmap.Add(".Radiobutton",	"Rational.Test.Ft.Domain.Pdf.GuiProxy");
				classmap.Add(".Combobox",		"Rational.Test.Ft.Domain.Pdf.GuiProxy");
				classmap.Add(".Droplist",		"Rational.Test.Ft.Domain.Pdf.GuiProxy");
				classmap.Add(".Progressbar",	"Rational.Test.Ft.Domain.Pdf.GuiProxy");
				classmap.Add(".Dial",			"Rational.Test.Ft.Domain.Pdf.GuiProxy");
				classmap.Add(".Hotkeyfield",	"Rational.Test.Ft.Domain.Pdf.GuiProxy");
				classmap.Add(".Slider",		    "Rational.Test.Ft.Domain.Pdf.GuiProxy");
				classmap.Add(".Spinbutton",	    "Rational.Test.Ft.Domain.Pdf.GuiProxy");
				classmap.Add(".Diagram",		"Rational.Test.Ft.Domain.Pdf.GuiProxy");
				classmap.Add(".Animation",		"Rational.Test.Ft.Domain.Pdf.GuiProxy");
				classmap.Add(".Equation",		"Rational.Test.Ft.Domain.Pdf.GuiProxy");
				classmap.Add(".Buttondropdown",	"Rational.Test.Ft.Domain.Pdf.GuiProxy");
				classmap.Add(".Buttonmenu",	    "Rational.Test.Ft.Domain.Pdf.GuiProxy");
				classmap.Add(".Buttondropdowngrid",	"Rational.Test.Ft.Domain.Pdf.GuiProxy");
				classmap.Add(".Whitespace",	    "Rational.Test.Ft.Domain.Pdf.GuiProxy");
				classmap.Add(".Pagetablist",	"Rational.Test.Ft.Domain.Pdf.GuiProxy");
				classmap.Add(".Clock",			"Rational.Test.Ft.Domain.Pdf.GuiProxy");
			
				// Upper-case keys match FilterClassNameAndStyles, which upper-cases class names
				// (and drops digits for WinForms) before the lookup.
				classmap.Add("WINDOWSFORMS.BUTTON.APP",
											    "Rational.Test.Ft.Domain.Pdf.MappableProxy");
				classmap.Add("BUTTON",		    "Rational.Test.Ft.Domain.Pdf.MappableProxy");
			}
		}

		/// <summary>
		/// Get a proxy for a given RTObject.
		/// </summary>
		/// <param name="domain"></param>
		/// <param name="channel"></param>
		/// <param name="theTestObject"></param>
		/// <returns></returns>
		public virtual ProxyTestObject GetProxy(PdfTestDomainImplementation domain, IChannel channel, IWinControl theTestObject) {
			// Content elements are never looked up or cached because there can be many of them and
			// they change a lot; only controls are reused from the registry.
			ProxyTestObject proxy = null;
			if(!isPDFContent(theTestObject))
				proxy = registeredObjects.FindObject(theTestObject);
			if(proxy != null)
				return proxy;

			// The PDF-specific lookup by class name is tried first; the role and style lookup only
			// runs when it finds nothing.
			Type type = GetPdfControlType(theTestObject);
			if(type != null)
			{
				proxy     = (ProxyTestObject) FtReflection.InvokeConstructor(type,
												new object[]{domain,channel,theTestObject},
												proxyConstructorSignature);
			}
			else {


				// A malformed type name, for example a non-numeric window class type, makes the
				// parse throw; that is treated as no mapping.
				try {
					type  = GetControlProxyType(theTestObject.ControlTypeName);
				} catch(Exception) {
					type = null;
				}
				// Fallback order: top-level proxy, then caption proxy, then GuiProxy for subitems,
				// otherwise GenericProxy.
				if(type == null && theTestObject.IsTopLevelControl) {
					type = System.Type.GetType(GetTopLevelWindowProxyClassName());
				} else if(type == null && Win32Layer.HasCaption(theTestObject.HWND)) {
					type = System.Type.GetType(GetCaptionWindowProxyClassName());
				} else if(type == null && theTestObject.IsSubitem) {
						type = typeof(GuiProxy); 
				} else if(type == null && !theTestObject.IsSubitem) {
						type = typeof(GenericProxy); 
				}
				if(type != null) {			
					proxy     = (ProxyTestObject) FtReflection.InvokeConstructor(type,
					                                new object[]{domain,channel,theTestObject},
		                                            proxyConstructorSignature);
				} else {	
					debug.Debug("PdfProxyMap.GetProxy: No proxy mapping found for {0}",theTestObject.ClassName);
				}
				// WinProxy is the last resort, so GetProxy does not return null after a successful
				// construction path.
				if(proxy == null)
					proxy = new WinProxy(domain,channel,theTestObject);
			}
			// Must match the check at the top, so that content proxies are never put into the
			// registry.
			if(!isPDFContent(theTestObject))
				proxy.RegisterTransiently();
			
			return proxy;	
		}

		/// <summary>
		/// Gets the proxy for a pdf (com based win32) control...
		/// </summary>
		/// <param name="theTestObject"></param>
		/// <returns></returns>
		private Type GetPdfControlType(IWinControl theTestObject) {
			Type type = null;
			if(theTestObject == null)
				return null;
			String className = (String) theTestObject.ClassName;
			
			// Static windows host the embedded document, so they are treated as top-level windows.
			if(className == "Static") {
						type = Type.GetType(GetTopLevelWindowProxyClassName());
			}
			else {
				try {
					// ".state" must unbox to int or the cast throws and the method returns null. A
					// .Text element whose state lacks the 0x40 flag gets the editable text
					// proxy.
					int size		= (int) theTestObject.GetProperty(".state");
					if((size & 0x0040) == 0 && className == ".Text")
					   type = typeof(PdfEditableTextProxy);
					else {
						String proxyClassName  = (String) classmap[className];
						if(proxyClassName != null) {
							// Strips an assembly tag from the class name so Type.GetType sees only
							// the type name.
							proxyClassName	= proxyClassName.Replace("[pdfsupport]","");
						}
						// A null or unknown name leaves type null, and the caller then falls back
						// to the role lookup.
						type = System.Type.GetType(proxyClassName);
					}
				} catch(Exception) {
					type = null;
				}
			}
			return type;		
		}


		/// <summary>
		/// Computes whether the control is PDF content.
		/// our caching strategy with PDF is not to cache content objects,
		/// this is because there is potentially a large and variable level 
		/// of content.
		/// Only include the less volatile actual controls...
		/// </summary>
		/// <param name="control"></param>
		/// <returns></returns>
		private bool isPDFContent(IWinControl control) {
			// The compare ignores case. A null class name counts as a control, not content.
			String controlType = (String) control.ClassName;
			if(controlType != null) {
				String type = controlType.ToLower();
				if(type == ".table"  ||
					type == ".row"   || 
					type == ".cell"  ||
					type == ".column"||
					type == ".rowheader" ||
					type == ".columnheader" ||
					type == ".link"  ||
					type == ".client" ||
					type == ".graphic") 
					return true;
			}
			return false;
		}

		/// <summary>
		/// Returns the appropriate top Level proxy class, this is a method
		/// to override the domain to allow for many domains having their
		/// own proxymap, but without the WinProxies having to know what their
		/// top level proxy class should be...
		/// </summary>
		/// <returns></returns>
		private String GetTopLevelWindowProxyClassName() {
			return "Rational.Test.Ft.Domain.Pdf.TopLevelWindowProxy";
		}
		
		/// <summary>
		/// Returns the caption window proxy class, this is a method
		/// to override the domain to allow for many domains having their
		/// own proxymap, but without the WinProxies having to know what their
		/// top level proxy class should be...
		/// </summary>
		/// <returns></returns>
		private String GetCaptionWindowProxyClassName() {
			return "Rational.Test.Ft.Domain.Pdf.CaptionStyleWindowProxy";
		}

		/// <summary>
		/// The type name is split into a role part and a class part. Example
		/// "12&lt;sep&gt;Button&lt;sep2&gt;style" gives all[0] "12" and all[1]
		/// "Button&lt;sep2&gt;style".
		/// </summary>
		private Type GetControlProxyType(String typeName) {
			Regex regex = new Regex(Delimiters.regexRoleAndClassDelimiter);
			String[] all = regex.Split(typeName);
		
			object proxyClass = null;
			
			if(all.Length == 2) {
				if( all[0].Length == 0 ) {
					proxyClass 	= FilterClassNameAndStyles(all[1]);
				} else {
					Type retValue = FilterClassNameAndStyles(all[1]);
					proxyClass	= retValue;
					if(retValue == null) {
						// Only reached when the class part matched nothing. A non-numeric role
						// throws, and GetProxy catches it.
						int winClassType = System.Int32.Parse(all[0]);
						// Looks up a boxed int key. The built-in table holds only string keys, so
						// this finds only entries stored under an int key.
						proxyClass = classmap.Contains(winClassType)?classmap[winClassType]:null;
						if(proxyClass == null) {
							debug.Error("Unsupported window class type, falling back on generic proxy\n");
						} else
							if(!(proxyClass is Type)) 
								if(proxyClass is String) {
									proxyClass  = FtReflection.GetQualifiedNameForType((String)proxyClass);
									proxyClass  = FtReflection.GetTypeForQualifiedName((String)proxyClass);
								}
					}
				}
			} else if(all.Length == 1) {
				// With no delimiter the whole name is the key. The resolved Type replaces the
				// string in the map, so later calls skip the reflection lookup.
				object val = classmap.Contains(all[0])?classmap[all[0]]:null;
				proxyClass	= val;
				proxyClass	= val;
				if(proxyClass is String) {
					proxyClass	= FtReflection.GetQualifiedNameForType((String)proxyClass);
					proxyClass	= FtReflection.GetTypeForQualifiedName((String)proxyClass);
					classmap[all[0]] = proxyClass;
				}
				
			}

			// Returns null when there are not one or two parts, or when nothing matched.
			return (Type) proxyClass;
		}

		private Type FilterClassNameAndStyles(String classAndstyles) {
			Regex styleRegEx = new Regex(Delimiters.regexClassAndstyleDelimiter);
			String[] all     = styleRegEx.Split(classAndstyles);
			
			object result    = null;
			
			if(all.Length == 2) {
				
				if(NestedDomainHelpers.IsWinFormsClass(all[0])) {
					// WinForms class names carry varying digits, so they are stripped to get a
					// stable key. For example "WindowsForms10.BUTTON.app" becomes
					// "WINDOWSFORMS.BUTTON.APP".
					Regex filterRegEx = new Regex("(?<digit>[0-9])");
					String temp = filterRegEx.Replace(all[0], "");
					temp = temp.ToUpper();
					if( classmap.Contains(temp) ) {
						result = classmap[temp];
						if(!(result is Type))
							if(result is String) {
								result  = FtReflection.GetQualifiedNameForType((String)result);
								result  = FtReflection.GetTypeForQualifiedName((String)result);
							}
                    }
				} 						
				else {
					// Keys are compared in upper case, so "Button" finds "BUTTON".
					string compString =  all[0].ToUpper();
					if( classmap.Contains(compString) ) {
						result = classmap[compString];
						if(!(result is Type))
							if(result is String) {
								result  = FtReflection.GetQualifiedNameForType((String)result);
								result  = FtReflection.GetTypeForQualifiedName((String)result);
							}
					}

				}
			}

			// Unlike the single-part case, resolved types are not written back into the map here.
			return (Type) result;
		}
	}
}
