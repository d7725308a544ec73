using System.Collections;
using Rational.Test.Ft.Script;

namespace Rational.Test.Ft.Domain
{
	/// <summary>
	/// Helpers for data-driven commands.
	/// </summary>
	public class DatapoolUtilities
	{
		/// <summary>
		/// The recognition property that tells a radio button from the others of its group: the
		/// named property with the button's value. The value is also added to the list of its
		/// group (radiobuttonGroups: group -> ArrayList of values).
		/// </summary>
		public static Property[] GetDataDrivenRecognitionProperties(Hashtable radiobuttonGroups, ProxyTestObject proxy, string propertyName)
		{
			object value = proxy.GetProperty(propertyName);
			object group = ((IRadioButtonProxy)proxy).GetRadioButtonGroup();
			if (group != null)
			{
				if (!radiobuttonGroups.Contains(group))
					radiobuttonGroups[group] = new ArrayList();
				((ArrayList)radiobuttonGroups[group]).Add(value);
			}
			return new Property[] { new Property(propertyName, value) };
		}
	}
}
