using System;

namespace Rational.Test.Ft.Domain
{
	/// <summary>
	/// The threading model of a proxy class.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class ThreadingModelAttribute : Attribute
	{
		private ThreadingModel threadingModel;

		public ThreadingModelAttribute(ThreadingModel threadingModel)
		{
			this.threadingModel = threadingModel;
		}
	}
}
