/*
 * Checks how FtReflection.InvokeMethod picks a method on a proxy. The first letter of the name
 * matches in either case. A signature string picks an overload by its parameter types, and without
 * one the arguments' runtime types decide. A call that fits no method is unsupported, and an
 * exception thrown by the proxy reaches the caller as it is.
 */
using System;
using System.Drawing;
using Rational.Test.Ft;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Sys;
using Xunit;

namespace Tests
{
	/// <summary>
	/// How a script's call (name, signature, arguments) picks the proxy method.
	/// </summary>
	public class InvokeMethodTests
	{
		/// <summary>
		/// Each overload returns its own tag, so a test can tell from the result which one the call
		/// reached.
		/// </summary>
		public class OverloadProxy : ProxyTestObject
		{
			public OverloadProxy() : base(null)
			{
			}

			public string Click(Subitem subitem) { return "subitem"; }
			public string Click(MouseModifiers modifiers, Subitem subitem) { return "modifiers"; }
			public string Click(Point point) { return "point"; }
			public string Select(string item) { return "string"; }
			public string Select(int index) { return "int"; }
			public string PerformAction(string eventName, object[] eventArgs) { return "array of " + eventArgs.Length; }
			public void Fail() { throw new InvalidOperationException("from the proxy"); }
		}

		private static object Invoke(string method, string signature, params object[] args)
		{
			return FtReflection.InvokeMethod(new OverloadProxy(), method, signature, args);
		}

		[Fact]
		public void SignaturePicksTheOverloadWhateverTheFirstLetter()
		{
			Assert.Equal("subitem", Invoke("click", "(L.script.Subitem;)", new Text("a")));
			// The signature may end with a return type (V) and still match the two-parameter
			// overload.
			Assert.Equal("modifiers", Invoke("Click", "(L.MouseMods;L.script.Subitem;)V", MouseModifiers.Left(), new Text("a")));
			Assert.Equal("point", Invoke("click", "(L.Point;)", new Point(1, 2)));
			// The [ marks an array parameter, and the object array passed as one argument arrives
			// as eventArgs, giving a length of 2.
			Assert.Equal("array of 2", Invoke("performAction", "(L.String;[L.Object;)", "e", new object[] { 1, 2 }));
		}

		[Fact]
		public void WithoutSignatureTheArgumentsPickTheOverload()
		{
			Assert.Equal("int", Invoke("select", null, 3));
			Assert.Equal("string", Invoke("select", null, "Red"));
		}

		[Fact]
		public void NoFittingMethodIsUnsupported()
		{
			// A boolean signature fits no Select overload, and no method is named hover at all;
			// both end as UnsupportedMethodException.
			Assert.Throws<UnsupportedMethodException>(() => Invoke("select", "(Z)", true));
			Assert.Throws<UnsupportedMethodException>(() => Invoke("hover", null));
		}

		[Fact]
		public void ProxyExceptionReachesTheScriptUnwrapped()
		{
			// Assert.Throws requires that exact type, so the proxy's exception must arrive as
			// itself, message included, rather than wrapped.
			Assert.Equal("from the proxy", Assert.Throws<InvalidOperationException>(() => Invoke("fail", null)).Message);
		}
	}
}
