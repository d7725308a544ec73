using System.Collections;

/// <summary>
/// shared table of cached objects
/// </summary>
internal class AccessibilityCache
{
	/// <summary>
	/// The table is shared and static, and it stays null until assigned outside this class.
	/// </summary>
	internal static Hashtable cachedObjects;
}
