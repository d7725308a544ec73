namespace Rational.Test.Ft.Sys.Graphical
{
	/// <summary>
	/// A window of the screen, by its handle.
	/// </summary>
	public class Window
	{
		private long handle;

		public Window(long handle)
		{
			this.handle = handle;
		}

		public long GetHandle()
		{
			return handle;
		}
	}
}
