using System;
using Rational.Test.Ft.Domain;

namespace Rational.Test.Ft.Sys.Graphical
{
	/// <summary>
	/// A browser window inside a .NET control, handed over to the HTML domain: the window handle
	/// of the browser and of its document.
	/// </summary>
	public class HtmlDescribedObject : DescribedObjectReference
	{
		public HtmlDescribedObject(long window, IntPtr documentWindow) : base("CrossDomainContainer")
		{
			SetProperty(".targetDomain", "Html");
			SetProperty(".window", window);
			SetProperty(".documentWindow", documentWindow.ToInt64());
		}
	}
}
