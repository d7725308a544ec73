using System.Collections;
using Rational.Test.Ft.Sys;

namespace Rational.Test.Ft.Domain.SAP
{
	/// <summary>
	/// The recorded steps of SAP session events, in their order, until the recorder takes them:
	/// the session event handler sets each one, GetProxyEvents reads the first and clears it.
	/// </summary>
	public class SAPGuiMethodSpecProvider
	{
		private static SAPGuiMethodSpecProvider provider = new SAPGuiMethodSpecProvider();
		private Queue methodSpecs = Queue.Synchronized(new Queue());

		public static SAPGuiMethodSpecProvider GetMethodSpecProvider()
		{
			return provider;
		}

		public void SetMethodSpec(MethodSpecification methodSpec)
		{
			methodSpecs.Enqueue(methodSpec);
		}

		/// <summary>
		/// The first step not yet taken, or null when there is none.
		/// </summary>
		public MethodSpecification GetMethodSpec()
		{
			return methodSpecs.Count == 0 ? null : (MethodSpecification)methodSpecs.Peek();
		}

		public void ClearMethodSpec()
		{
			if (methodSpecs.Count > 0)
				methodSpecs.Dequeue();
		}
	}
}
