namespace Rational.Test.Ft.Value
{
	/// <summary>
	/// Converts property values of one class (its source class) into values the tool keeps.
	/// </summary>
	public interface IConvertPropertyClass
	{
		string GetSourceClassName();

		object Convert(object theObject);
	}
}
