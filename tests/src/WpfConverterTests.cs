using System;
using System.IO;
using System.Reflection;
using Rational.Test.Ft.Sys;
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

		/// <summary>
		/// In a new application domain, where the converters' assembly loads only after the first
		/// look-up, WPF's point, rectangle and size converted through the registered converters are
		/// value classes.
		/// </summary>
		[Fact]
		public void ConvertedValuesAreValueClassesAlsoWhenTheConvertersLoadLater()
		{
			// Copies, which Mono opens afresh: it would bring the tests' assemblies loaded here along.
			string folder = Path.Combine(Path.GetTempPath(), "converters" + Guid.NewGuid());
			Directory.CreateDirectory(folder);
			foreach (string name in new[] { "tests.dll", "Rational.Test.Ft.dll", "Rational.Test.Ft.Domain.Net.Wpf.dll" })
				File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name), Path.Combine(folder, name));
			AppDomain domain = AppDomain.CreateDomain("converters", null, new AppDomainSetup { ApplicationBase = folder });
			try
			{
				domain.DoCallBack(LateConverters.ConvertAfterFirstLookUp);
				Assert.Equal("False DPoint True DRectangle True Size True", domain.GetData("converted"));
			}
			finally
			{
				AppDomain.Unload(domain);
				Directory.Delete(folder, true);
			}
		}

		/// <summary>
		/// Apart from the tests above, whose converters' assembly Mono would load with their class.
		/// </summary>
		private static class LateConverters
		{
			public static void ConvertAfterFirstLookUp()
			{
				string converted = RegisteredConverters.IsRegisteredClassName(typeof(System.Windows.Point)).ToString();
				Assembly.Load("Rational.Test.Ft.Domain.Net.Wpf");
				foreach (object value in new object[] { new System.Windows.Point(1, 2), new System.Windows.Rect(1, 2, 3, 4), new System.Windows.Size(3, 4) })
				{
					Type type = RegisteredConverters.ForPropertyClass(value.GetType()).Convert(value).GetType();
					converted += " " + type.Name + " " + RegisteredConverters.IsValueClass(type);
				}
				AppDomain.CurrentDomain.SetData("converted", converted);
			}
		}
	}
}
