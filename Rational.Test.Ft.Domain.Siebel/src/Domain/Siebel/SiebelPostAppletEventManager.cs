namespace Rational.Test.Ft.Domain.Siebel
{
	/// <summary>
	/// The applet events recorded after a control's "up" action, through the CAS information
	/// provider: which control was last acted on, so that an applet recorded next can give the
	/// focus back to it.
	/// </summary>
	public class SiebelPostAppletEventManager
	{
		private static SiebelPostAppletEventManager manager = new SiebelPostAppletEventManager();
		private ISiebelCASInfoProvider provider;

		/// <summary>
		/// The control an "up" action was recorded on.
		/// </summary>
		public class PostUpAppletEvents
		{
			public string ODSId;
		}

		public static SiebelPostAppletEventManager GetManager()
		{
			return manager;
		}

		public bool IsInitialized()
		{
			return provider != null;
		}

		public void Initialize(ISiebelCASInfoProvider provider)
		{
			this.provider = provider;
		}

		/// <summary>
		/// The last "up" action recorded while the provider records: none, since the provider
		/// records CAS events only and nothing in the parts records an "up" action.
		/// </summary>
		public PostUpAppletEvents GetCurrentRecordedUpEvent()
		{
			return null;
		}
	}
}
