using Rational.Test.Ft.Sys.Graphical;

namespace Rational.Test.Ft.Domain
{
	/// <summary>
	/// A child that belongs to another domain: it stands among a proxy's children and tells the
	/// framework where to hand over (.targetDomain, .window and the like).
	/// </summary>
	public class DescribedObjectReference : DescribedObject
	{
		public DescribedObjectReference(string className) : base(className)
		{
		}
	}
}
