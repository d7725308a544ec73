using System;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Object.Map;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Object.Interfaces;

namespace Rational.Test.Ft.Object.Interfaces.Siebel
{
	#region Class SiebCommunicationsToolbarTestObject
	/// <summary>
	/// SiebCommunicationsToolbarTestObject is a type of SiebTestObject used for working with SiebCommunicationsToolbar controls.
	/// </summary>
	public class SiebCommunicationsToolbarTestObject : SiebTestObject
	{
		/// <summary>
		/// The class name of the SiebCommunicationsToolbar test object.
		/// </summary>
		public const string CLASSNAME = "SiebCommunicationsToolbar";

		#region Public Constructors
		/// <summary>
		/// Constructs an SiebCommunicationsToolbarTestObject, using a mapped object as a template.
		/// </summary>
		/// <param name="mappedObject">a SpyMappedTestObject specifying the properties by which to find the SiebCommunicationsToolbar.</param>
		public SiebCommunicationsToolbarTestObject(SpyMappedTestObject mappedObject)
		: base(mappedObject)
		{
		}

		/// <summary>
		/// Constructs an SiebCommunicationsToolbarTestObject, using a mapped object as a template.
		/// </summary>
		/// <param name="mappedObject">a SpyMappedTestObject specifying the properties by which to find the SiebCommunicationsToolbar.</param>
		/// <param name="anchor">A TestObject used to limit search for the SiebCommunicationsToolbar.</param>
		public SiebCommunicationsToolbarTestObject(SpyMappedTestObject mappedObject, TestObject anchor)
		: base(mappedObject, anchor)
		{
		}

		/// <summary>
		/// Constructs an SiebCommunicationsToolbarTestObject, using a mapped object as a template.
		/// </summary>
		/// <param name="mappedObject">a SpyMappedTestObject specifying the properties by which to find the SiebCommunicationsToolbar.</param>
		/// <param name="anchor">A TestObject used to limit search for the SiebCommunicationsToolbar.</param>
		/// <param name="scriptCommandFlags">Flags that affect how commands are performed in the SiebCommunicationsToolbar.</param>
		public SiebCommunicationsToolbarTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags)
		: base(mappedObject, anchor, scriptCommandFlags)
		{
		}

		/// <summary>
		/// Constructs an SiebCommunicationsToolbarTestObject given a TestObjectReference.
		/// </summary>
		/// <param name="ref">TestObjectreference used to create the SiebCommunicationsToolbarTestObject.</param>
		public SiebCommunicationsToolbarTestObject(TestObjectReference ref_Renamed)
		: base(ref_Renamed)
		{
		}

		/// <summary>
		/// Constructs an SiebCommunicationsToolbarTestObject, using an existing SiebTestObject.
		/// </summary>
		/// <param name="obj">SiebTestObject to construct an SiebCommunicationsToolbarTestObject from.</param>
		public SiebCommunicationsToolbarTestObject(TestObject obj)
		: base(obj)
		{
		}

		#endregion Public Constructors

		#region Proxy Methods

		#region Method SetText
		/// <summary>
		/// Calls the <b>SetText</b> method in the <b>SiebCommunicationsToolbar</b> test object.
		/// <br></br>
		/// </summary>
		public virtual void SetText(	string Text	)
		{
			// The text is sent as a single string.
			object[] parameters = new object[]{Text};
			InvokeProxyWithGuiDelay("SetText", "(L.String;)", parameters);
		}
		#endregion Method SetText

		#region Method GetButtonTooltip
		/// <summary>
		/// Calls the <b>GetButtonTooltip</b> method in the <b>SiebCommunicationsToolbar</b> test object.
		/// <br></br>
		/// </summary>
		public virtual string GetButtonTooltip(	string ButtonName	)
		{
			// Buttons on this toolbar are addressed by name.
			object[] parameters = new object[]{ButtonName};
			// A null tooltip passes through the cast as null.
			return (string)(InvokeProxyWithGuiDelay("GetButtonTooltip", "(L.String;)", parameters));
		}
		#endregion Method GetButtonTooltip

		#region Method PerformAction
		/// <summary>
		/// Calls the <b>PerformAction</b> method in the <b>SiebCommunicationsToolbar</b> test object.
		/// <br></br>
		/// </summary>
		public virtual void PerformAction(	string ButtonName	)
		{
			// The button is selected by name, not by index.
			object[] parameters = new object[]{ButtonName};
			InvokeProxyWithGuiDelay("PerformAction", "(L.String;)", parameters);
		}
		#endregion Method PerformAction

		#region Method SelectWorkItem
		/// <summary>
		/// Calls the <b>SelectWorkItem</b> method in the <b>SiebCommunicationsToolbar</b> test object.
		/// <br></br>
		/// </summary>
		public virtual void SelectWorkItem(	int Item	)
		{
			// The work item is chosen by an int, boxed to match "(I;)".
			object[] parameters = new object[]{Item};
			InvokeProxyWithGuiDelay("SelectWorkItem", "(I;)", parameters);
		}
		#endregion Method SelectWorkItem

		#region Method GetButtonState
		/// <summary>
		/// Calls the <b>GetButtonState</b> method in the <b>SiebCommunicationsToolbar</b> test object.
		/// <br></br>
		/// </summary>
		public virtual string GetButtonState(	string ButtonName	)
		{
			// The state comes back as a string, not as a bool or an enum.
			object[] parameters = new object[]{ButtonName};
			// A null result passes through the cast as null.
			return (string)(InvokeProxyWithGuiDelay("GetButtonState", "(L.String;)", parameters));
		}
		#endregion Method GetButtonState

		#region Method ShowButtonTooltip
		/// <summary>
		/// Calls the <b>ShowButtonTooltip</b> method in the <b>SiebCommunicationsToolbar</b> test object.
		/// <br></br>
		/// </summary>
		public virtual void ShowButtonTooltip(	string ButtonName	)
		{
			// Takes the button name and returns nothing.
			object[] parameters = new object[]{ButtonName};
			InvokeProxyWithGuiDelay("ShowButtonTooltip", "(L.String;)", parameters);
		}
		#endregion Method ShowButtonTooltip

		#endregion Proxy Methods

	}
	#endregion Class SiebCommunicationsToolbarTestObject
}
