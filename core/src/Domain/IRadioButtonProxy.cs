using System.Collections;
using Rational.Test.Ft.Script;

namespace Rational.Test.Ft.Domain
{
	/// <summary>
	/// A radio button's proxy as data-driven commands see it: one datapool value chooses among
	/// the buttons of a group, each told apart by a recognition property.
	/// </summary>
	public interface IRadioButtonProxy
	{
		/// <summary>
		/// The object that groups this button with the others.
		/// </summary>
		object GetRadioButtonGroup();

		Property[] GetDataDrivenRecognitionProperties(Hashtable radiobuttonGroups);

		/// <summary>
		/// The name of the property whose value the datapool varies.
		/// </summary>
		string GetVariableDataDrivenRecognitionProperty(Property[] properties);

		bool IsRadioSelected();
	}
}
