using System;

namespace Rational.Test.Ft.Domain
{
	/// <summary>
	/// Names something a proxy class supports: a role of child it takes in, a level of support,
	/// an element or an action.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class SupportsAttribute : Attribute
	{
		private object element;

		public SupportsAttribute(object element)
		{
			this.element = element;
		}

		public bool IsSupported(object element)
		{
			return this.element.Equals(element);
		}
	}
}
