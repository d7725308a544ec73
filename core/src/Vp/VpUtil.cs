using System.Collections;
using Rational.Test.Ft.Vp.Impl;

namespace Rational.Test.Ft.Vp
{
	/// <summary>
	/// Verification-point data of plain values: a text, or a list of the elements.
	/// </summary>
	public class VpUtil
	{
		public static ITestData GetTestData(string text)
		{
			return new TestDataText(text);
		}

		public static ITestData GetTestData(ArrayList elements)
		{
			return new TestDataList(new TestDataElementList(elements.ToArray()));
		}
	}
}
