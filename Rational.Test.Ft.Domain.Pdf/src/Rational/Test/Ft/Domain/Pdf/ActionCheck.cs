namespace Rational.Test.Ft.Domain.Pdf
{
	/// <summary>
	/// Used with the Acrobat check. 
	///  <p> 
	/// Provides an abstract class to allow the application to validate
	/// that a script ran correctly. 
	///  </p> 
	/// </summary>
	public abstract class ActionCheck
	{
		/// <summary>
		/// Check whether a given action completed as expected.
		/// </summary>
		public abstract bool Check();
	}
}
