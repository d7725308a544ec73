namespace Rational.Test.Ft.Domain
{
	public class ProxyUtilities
	{
		private const int MAX_DATAPOOL_ITEM_COUNT = 100;

		/// <summary>
		/// How many of an object's items a data-driven command offers as the values it may take.
		/// </summary>
		public static int GetMaxDatapoolItemCount()
		{
			return MAX_DATAPOOL_ITEM_COUNT;
		}

		/// <summary>
		/// A name fit to stand as a script identifier: letters, digits and underscores, not
		/// starting with a digit, at most maxLength long.
		/// </summary>
		/// <summary>
		/// A script identifier of at most 128 characters, as the proxies ask for.
		/// </summary>
		public static string GetIdentifier(string name)
		{
			return GetIdentifier(name, 128);
		}

		public static string GetIdentifier(string name, int maxLength)
		{
			System.Text.StringBuilder identifier = new System.Text.StringBuilder();
			foreach (char c in name)
				if (char.IsLetterOrDigit(c) || c == '_')
					identifier.Append(identifier.Length == 0 && char.IsDigit(c) ? "_" + c : c.ToString());
			string result = identifier.ToString();
			return result.Length > maxLength ? result.Substring(0, maxLength) : result;
		}
	}
}
