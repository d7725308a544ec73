using Rational.Test.Ft.Value;
using Rational.Test.Ft.Value.Property;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The WPF property converters that need only WindowsBase, which Mono has: WPF's points,
	/// rectangles and sizes become the tool's values, their doubles kept as they are.
	/// </summary>
	public class WpfConverterTests
	{
		[Fact]
		public void PointBecomesDPoint()
		{
			WpfPointPropertyConverter converter = new WpfPointPropertyConverter();
			Assert.Equal("System.Windows.Point", converter.GetSourceClassName());
			Assert.Equal("Rational.Test.Ft.Value.DPoint", converter.GetTargetClassName());
			DPoint point = (DPoint)converter.Convert(new System.Windows.Point(12.5, -3.25));
			Assert.Equal(12.5, point.X);
			Assert.Equal(-3.25, point.Y);
		}

		[Fact]
		public void RectBecomesDRectangleOfCornerAndSize()
		{
			WpfRectPropertyConverter converter = new WpfRectPropertyConverter();
			Assert.Equal("System.Windows.Rect", converter.GetSourceClassName());
			Assert.Equal("Rational.Test.Ft.Value.DRectangle", converter.GetTargetClassName());
			object rect = converter.Convert(new System.Windows.Rect(new System.Windows.Point(10, 20), new System.Windows.Point(40.5, 25)));
			Assert.Equal(new DRectangle(10, 20, 30.5, 5), rect);
		}

		[Fact]
		public void SizeBecomesValueSize()
		{
			SizePropertyConverter converter = new SizePropertyConverter();
			Assert.Equal("System.Windows.Size", converter.GetSourceClassName());
			Assert.Equal("Rational.Test.Ft.Value.Size", converter.GetTargetClassName());
			Assert.Equal(new Size(640, 480.75), converter.Convert(new System.Windows.Size(640, 480.75)));
		}
	}
}
