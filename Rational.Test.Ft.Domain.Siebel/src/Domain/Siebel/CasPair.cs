namespace Rational.Test.Ft.Domain.Siebel
{
	/// <summary>
	/// An object's Siebel class and the repository name of the applet it is in.
	/// </summary>
	public struct CasPair
	{
		public string class_name;
		public string applet_id;
	}
}
