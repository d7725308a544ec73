namespace Rational.Test.Ft.Script
{
	/// <summary>
	/// A part of a test object (an item, a cell, a node, a place) that a script action names.
	/// </summary>
	public abstract class Subitem
	{
	}
}
