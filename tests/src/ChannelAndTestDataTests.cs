using System;
using Rational.Test.Ft;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Vp.Impl;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The channel switch that Win32 proxies use to emit input from the script's channel, and the
	/// regions and masks their verification-point data are compared by.
	/// </summary>
	public class ChannelAndTestDataTests
	{
		/// <summary>
		/// A proxy call that first has its click done on the script's channel, then, sent again,
		/// reads the result.
		/// </summary>
		private class ClickThenRead : ChannelRunnable
		{
			public bool clicked;
			public bool clickedOnScriptChannel;

			public override object Send()
			{
				if (!clicked)
					throw new ChannelSwitchException(new Click(this));
				return "read after click";
			}
		}

		private class Click : ChannelRunnable
		{
			private ClickThenRead call;

			public Click(ClickThenRead call)
			{
				this.call = call;
			}

			public override object Send()
			{
				call.clicked = true;
				call.clickedOnScriptChannel = TestContext.GetBaseChannel().IsCurrentChannel();
				throw new ReturnToChannelException();
			}
		}

		[Fact]
		public void SwitchedWorkRunsOnTheScriptChannelThenTheCallIsSentAgain()
		{
			ClickThenRead call = new ClickThenRead();
			Assert.Equal("read after click", new ThreadChannel(IntPtr.Zero, 0).Send(call));
			Assert.True(call.clickedOnScriptChannel);
		}

		[Fact]
		public void TableColumnRegionComparesOnlyThatColumn()
		{
			TestDataTable expected = Table("a", "x");
			expected.AddComparisonRegion(TestDataTableRegion.Column(new Column(0)));
			Assert.True(expected.Equals(Table("a", "y")));
			Assert.False(expected.Equals(Table("b", "x")));
		}

		[Fact]
		public void MaskedPropertiesAreLeftOutOfTheComparison()
		{
			MaskedPropertySet expected = new MaskedPropertySet();
			expected.AddProperty("Value", 5, false);
			expected.AddProperty("Orientation", 0, true);
			MaskedPropertySet actual = new MaskedPropertySet();
			actual.AddProperty("Value", 5, false);
			actual.AddProperty("Orientation", 1, false);
			Assert.True(expected.Equals(actual));
			actual.AddProperty("Value", 6, false);
			Assert.False(expected.Equals(actual));
		}

		private static TestDataTable Table(string first, string second)
		{
			TestDataTable table = new TestDataTable("list", "contents", "contents");
			table.Add(new object[] { first, second });
			return table;
		}
	}
}
