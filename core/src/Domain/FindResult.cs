namespace Rational.Test.Ft.Domain
{
	/// <summary>
	/// What a domain that finds its own objects found for a path of mapped objects: FOUND (the
	/// matches), FOUND_PARTIALLY (candidates below the part it could follow), NOT_FOUND, or
	/// CAN_NOT_FIND (it can't search for such a path, so the generic search does).
	/// </summary>
	public class FindResult
	{
		public const int FOUND = 0;
		public const int FOUND_PARTIALLY = 1;
		public const int NOT_FOUND = 2;
		public const int CAN_NOT_FIND = 3;

		private int code;
		private ProxyTestObject[] matches;

		public FindResult(int code, ProxyTestObject[] matches, int[] matchIndices) : this(code, matches, matchIndices, null)
		{
		}

		public FindResult(int code, ProxyTestObject[] matches, int[] matchIndices, int[] unmatched)
		{
			this.code = code;
			this.matches = matches;
		}

		public int GetCode()
		{
			return code;
		}

		public ProxyTestObject[] GetMatches()
		{
			return matches;
		}
	}
}
