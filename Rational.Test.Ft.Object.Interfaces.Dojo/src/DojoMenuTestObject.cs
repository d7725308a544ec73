using System;
using Rational.Test.Ft;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Object.Map;


namespace Rational.Test.Ft.Object.Interfaces.Dojo
{
	/// <summary>
	/// The DojoMenuTestObject class wraps and provides access to an Menu in a Dojo based UI. <br>
	/// </summary>
	/// <seealso cref="StatelessGuiSubitemTestObject"></seealso>
	public class DojoMenuTestObject : StatelessGuiSubitemTestObject
	{
		// Constructors

		public DojoMenuTestObject(SpyMappedTestObject mappedObject) : 
				base(mappedObject)
		{
		}

		public DojoMenuTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : 
				base(mappedObject, anchor)
		{
		}

		public DojoMenuTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : 
				base(mappedObject, anchor, scriptCommandFlags)
		{
		}
		public DojoMenuTestObject(TestObjectReference ref_Renamed) : base(ref_Renamed)
		{
		}
		public DojoMenuTestObject(TestObject obj) : base(obj)
		{
		}
		
		/// <summary>
		/// Forward an implicit dojo menu traversal to the site side object as a single GUI command.</summary>
		/// <param name="PathOrIndex">Subitem containing an array of strings, or an integer, specifying item or items to traverse to.</param>
		/// <seealso cref="InvokeProxyWithGuiDelay(string,string,object[])"/>
		/// <seealso cref="Rational.Test.Ft.Script.Subitem"/>
		public override void Click(Rational.Test.Ft.Script.Subitem PathOrIndex)
		{
			// This overrides the inherited Click, so the whole menu path is sent to the proxy as
			// one command instead of being expanded into separate clicks here. The descriptor
			// names only the Subitem argument.
			this.InvokeProxyWithGuiDelay("Click", "(L.script.Subitem;)", new object[]{PathOrIndex});
		}


		/// <summary>
		/// Forward an implicit dojo menu traversal to the site side object as a single GUI command.</summary>
		/// <param name="modifiers">To specify mouse modifiers, enter any combination of values in MouseModifiers with bitwise or</param>
		/// <param name="Path">Subitem containing an array of strings, or an integer, specifying item or items to traverse to.</param>
		/// <seealso cref="InvokeProxyWithGuiDelay(string,string,object[])"/>
		/// <seealso cref="Rational.Test.Ft.Script.Subitem"/>
		/// <seealso cref="Rational.Test.Ft.Script.MouseModifiers"/>
		public override void Click(Rational.Test.Ft.Script.MouseModifiers modifiers, Rational.Test.Ft.Script.Subitem Path)
		{
			// The modifiers come first and the path second, both in the descriptor and in the
			// argument array; the two orders must stay in step or the proxy will receive the
			// arguments in the wrong slots.
			this.InvokeProxyWithGuiDelay("Click", "(L.MouseMods;L.script.Subitem;)", new object[]{modifiers, Path});
		}

		/// <summary>
		/// Forward an implicit dojo menu hover to the site side object as a single GUI command.</summary>
		/// <param name="PathOrIndex">Subitem containing an array of strings, or an integer, specifying item or items to traverse to.</param>
		/// <seealso cref="InvokeProxyWithGuiDelay(string,string,object[])"/>
		/// <seealso cref="Rational.Test.Ft.Script.Subitem"/>
		public override void Hover(Rational.Test.Ft.Script.Subitem PathOrIndex)
		{
			// Hover is overridden in the same way as Click, so the proxy gets the whole path and
			// hovers without clicking.
			this.InvokeProxyWithGuiDelay("Hover", "(L.script.Subitem;)", new object[]{PathOrIndex});
		}

	} // End of class
} // End of namespace
