using System;

namespace Rational.Test.Ft.Object.Interfaces.Siebel
{
	/// <summary>
	/// ISiebTestObject extensions for FT namespace
	/// </summary>
	public interface ISiebTestObject
	{
		/// <summary>
		/// Performs a method on a Siebel Test Object testObjectMethod call
		/// </summary>
		/// <param name="method">the method to call</param>
		object Submit(string method);

		/// <summary>
		/// Performs a method on a Siebel Test Object testObjectMethod call
		/// </summary>
		/// <param name="method">the method to call</param>
		/// <param name="methodArguments">the arguments to the method</param>
		object Submit(string method,params object[] methodArguments);
	}
}
