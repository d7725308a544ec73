namespace Rational.Test.Ft.Util
{
	/// <summary>
	/// Class names for the signatures of proxy calls, "(L" + kJString + ";)" and the like.
	/// </summary>
	public class FtApiDefs
	{
		public const string kJString = ".String";
		public const string kJObject = ".Object";
		public const string kJDate = ".Date";
	}
}
