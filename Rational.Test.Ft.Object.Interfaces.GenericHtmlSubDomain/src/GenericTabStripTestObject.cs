/*
 * Wraps a tab strip for scripted tests and adds stepwise next and prev moves. Constructors pass
 * their arguments to the base class unchanged. Both moves send a fixed name string, with no
 * arguments, to the inherited InvokeProxyWithGuiDelay.
 */
using System;
using Rational.Test.Ft;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Object.Map;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Vp;

namespace Rational.Test.Ft.Object.Interfaces.GenericHtmlSubDomain
{
	public class GenericTabStripTestObject : GuiSubitemTestObject
	{
		public GenericTabStripTestObject(SpyMappedTestObject mappedObject) : base(mappedObject)
		{
		}

		public GenericTabStripTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor)
		{
		}

		public GenericTabStripTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject,anchor,scriptCommandFlags)
		{
		}

		public GenericTabStripTestObject(TestObjectReference reference) : base(reference)
		{
		}

		public GenericTabStripTestObject(TestObject obj) : base(obj)
		{
		}

		/// <summary>
		/// No Subitem is passed, so the caller cannot choose a tab here; only the name string goes
		/// through.
		/// </summary>
		public void next()
		{
			InvokeProxyWithGuiDelay("next");
		}

		public void prev()
		{
			InvokeProxyWithGuiDelay("prev");
		}
	}
}
