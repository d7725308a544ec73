using System.Collections;
using Rational.Test.Ft.Object.Interfaces.Dojo;
using Rational.Test.Ft.Object.Interfaces.Flex;
using Rational.Test.Ft.Object.Map;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;

namespace Example
{
	/// <summary>
	/// Expands a node of the page's Dojo tree, types into its Flex text area and checks the text.
	/// </summary>
	public class PageScript
	{
		public void TestMain(object[] args)
		{
			DojoTreeTestObject tree = new DojoTreeTestObject(new SpyMappedTestObject("fruitTree", new Hashtable { { ".id", "fruitTree" } }));
			tree.expand(new Text("Fruits"));
			tree.Click(new Text("Apple"));

			FlexTextAreaTestObject notes = new FlexTextAreaTestObject(new SpyMappedTestObject("notes", new Hashtable { { ".class", "mx.controls.TextArea" } }));
			notes.setText("Apples are red");
			notes.PerformTest(new VerificationPoint("notes text", "text", new TestDataText("Apples are red")));
		}
	}
}
