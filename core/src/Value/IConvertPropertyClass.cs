namespace Rational.Test.Ft.Value
{
	/// <summary>
	/// Converts property values of one class (its source class) into values the tool keeps (of
	/// its target class).
	/// </summary>
	public interface IConvertPropertyClass
	{
		string GetSourceClassName();

		string GetTargetClassName();

		object Convert(object theObject);
	}
}
