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
		private IntPtr documentWindow;

		public HtmlDescribedObject(long window, IntPtr documentWindow) : base("Html", new IntPtr(window))
		{
			this.documentWindow = documentWindow;
		}
	}
}
