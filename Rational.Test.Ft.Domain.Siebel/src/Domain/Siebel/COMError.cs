namespace Rational.Test.Ft.Domain.Siebel
{
	/// <summary>
	/// Common wrappers for HRESULT values that may be returned by SiebelDomain server - PELMEVANAddIn
	/// </summary>
	public class COMError 
	{
		/// <summary>
		/// HRESULT values are unsigned 32-bit numbers; unchecked lets them be stored in an int as
		/// negatives.
		/// </summary>
		public const int E_FAIL			= unchecked((int)0x80004005);
		public const int E_NOINTERFACE  = unchecked((int)0x80004002);
	}
}
