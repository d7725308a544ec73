using System;
using System.Collections;
using Rational.Test.Ft;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Domain.SAP;
using Rational.Test.Ft.Sys;
using System.Collections.Generic;
using Interop.SAPScripting;


namespace Rational.Test.Ft.Domain.SAP
{
	/// <summary>
	/// Proxy for a GuiTextedit shell that exposes line, selection and unprotected-part properties
	/// and drives the editor directly.
	/// </summary>
	public class SAPGuiCtrlTextEditProxy : SAPGuiShellProxy
	{
		protected const string PROPERTY_FIRSTVISIBLELINE				= "FirstVisibleLine" ;
		protected const string PROPERTY_NUMBERUPROTECTED				= "NumberOfUnprotectedTextParts" ;
		protected const string PROPERTY_SELECTIONINDEXSTART				= "SelectionIndexStart" ;
		protected const string PROPERTY_SELECTIONINDEXEND				= "SelectionIndexEnd" ;


		public SAPGuiCtrlTextEditProxy ( SAPTestDomainImplementation domain, IChannel channel, object theTestObject ) : base ( domain, channel, theTestObject )
		{
		}

		/// <summary>
		/// Rebuilds the recorded command name by capitalising its first letter and adding "Set" for
		/// "SP" commands; "SP","text" becomes "SetText".
		/// </summary>
		protected override SAPMethodInfo GetProxyMethodInfo ( GuiComponent component, object[] commandArray )
		{
			string firstArg 					= commandArray[1] as string;
			// A fixed en-US culture keeps the capitalisation the same on every locale; an empty or
			// null name throws here.
			firstArg 							= firstArg.Substring (0,1).ToUpper (new System.Globalization.CultureInfo ("en-US")) + firstArg.Substring (1);
			if ((commandArray[0] as string).CompareTo ("SP") == 0) 
			{
				firstArg 						= "Set" + firstArg;
			}

			if ( firstArg.Equals ("SetText") ) 
			{
				SAPMethodInfo b;
				b.method 						= "SetText";
				// The recorded text must be a string, or the cast throws.
				string setText 					= (string)commandArray[2];
				// A single trailing carriage return is dropped before replay; "abc\r" becomes
				// "abc", and only one is removed.
				if ( setText.EndsWith( "\r" ) )
				{
					setText						= setText.Remove(setText.Length-1, 1);
				}
				b.args 							= new object[1] { setText };
				b.component 					= component;
				// Marks the SetText call as data drivable so its text can be swapped for datapool
				// values.
				b.isDataDrivable 				= true;
				return b;
			}
			return base.GetProxyMethodInfo( component, commandArray );
		}


		public override bool ShouldBeMapped()
		{
			return true ;
		}

		public override string GetTestObjectClassName()
		{
			return "SAPGuiCtrlTextEditTestObject" ;
		}

		public override string GetRole()
		{
			return PROPERTY_TEXT ;
		}

		public override String GetDescriptiveName()
		{
			string name					= (string) GetPropertyInternal (PROPERTY_NAME);

			// A missing or empty name falls back to the class name, and the result is passed to
			// GetIdentifier with a limit of 128.
			if ( ( name == null) || ( name.Length == 0 ) )
			{
				name					= GetObjectClassName ();
			}

			return ProxyUtilities.GetIdentifier ( name, 128);
		}


		#region Properties

        public override Hashtable GetProperties()
        {
			Hashtable b;

			b							= base.GetProperties ();

			b.Add( PROPERTY_FIRSTVISIBLELINE, GetPropertyInternal( PROPERTY_FIRSTVISIBLELINE ) );
			b.Add( PROPERTY_NUMBERUPROTECTED, GetPropertyInternal( PROPERTY_NUMBERUPROTECTED ) );
			b.Add( PROPERTY_SELECTIONINDEXSTART, GetPropertyInternal( PROPERTY_SELECTIONINDEXSTART ) );
			b.Add( PROPERTY_SELECTIONINDEXEND, GetPropertyInternal( PROPERTY_SELECTIONINDEXEND ) );

			return b;
       }


        public override object GetProperty( String propertyName )
        {
			object val							= null;

			switch ( propertyName )
			{
				case PROPERTY_FIRSTVISIBLELINE :
					val							= ( (GuiTextedit) theTestObject ).FirstVisibleLine ;
					break;

				case PROPERTY_NUMBERUPROTECTED :
					val							= ( (GuiTextedit) theTestObject ).NumberOfUnprotectedTextParts ;
					break;

				case PROPERTY_SELECTIONINDEXSTART :
					val							= ( (GuiTextedit) theTestObject ).SelectionIndexStart ;
					break;

				case PROPERTY_SELECTIONINDEXEND :
					val							= ( (GuiTextedit) theTestObject ).SelectionIndexEnd ;
					break;

				default :
					val							= base.GetProperty (propertyName);
					break;
			}

			// Every value, including those from the base class, passes through ConvertProperty
			// before it is returned.
			return ConvertProperty ( val );
		}

        public override void SetProperty( String propertyName, object propertyValue )
        {

			switch ( propertyName )
			{
				case PROPERTY_FIRSTVISIBLELINE :
					( (GuiTextedit) theTestObject ).FirstVisibleLine = Int32.Parse ( propertyValue.ToString () ) ;
					break;

				// These three are read-only, while FirstVisibleLine can be written.
				case PROPERTY_NUMBERUPROTECTED :
				case PROPERTY_SELECTIONINDEXSTART :
				case PROPERTY_SELECTIONINDEXEND :
			        throw new Rational.Test.Ft.PropertyAccessException ( string.Format ( "{0}.{1}", GetObjectClassName (), propertyName ) );

				default :
            		base.SetProperty ( propertyName, propertyValue );
					break;
			}
        }

        public override MethodSpecification GetDataDrivableCommand()
        {
            // Returns null for an editor that cannot be changed, so no data-driven step is
            // offered.
            if ( !IsChangeable() )
			{
				return null;
			}

			GuiTextedit	textTestObject 			= theTestObject as GuiTextedit;

			// The current text becomes the datapool reference used when the script is replayed
			// with data.
			return MethodSpecification.ProxyMethod( 
								this, 
								"SetProperty", 
								new object[ 2] { 
									PROPERTY_TEXT, 
									MethodSpecification.DatapoolRef( 
										textTestObject.Text ) 
									} );
        }
		#endregion SetGet Properties



		#region Methods


		/// <summary>Sets the area of text that you want to look at in the text field control. The system uses the least number of scroll steps to move from the current field to the one that you specify. It does not move the contents of the text field.
		/// If the index of the field that you want to look at does not exist in the field, the last field now appears at the last line of the visible area.
		/// Expanded Control used: GuiTextedit
		/// </summary>
		/// <param name="start">Topmost line of the field that you want to display in the visible area of the text field control.
		/// Type: Int32
		/// </param>
		/// <param name="end">Bottommost line of the field that you want to display in the visible area of the text field control.
		/// Type: Int32
		/// </param>
		public virtual void SetSelectionIndexes(int start,int end)
		{
			((GuiTextedit)this.theTestObject).SetSelectionIndexes(start , end);
		}

		/// <summary>Displays a certain line of the text field at the top of the visible area. The scroll movement is instantaneous and flickering may occur.
		/// If the requested line number is within a two-byte character string, the text moves so that the line with the complete string appears at the top of the visible area.
		/// If the line number that you want to see is greater than the available number of lines, the last available lines are shown.
		/// Expanded Control used: GuiTextedit
		/// </summary>
		/// <param name="lineNumber">Number of the line that you want to display at the top of the visible area in the text field control.
		/// Type: String
		/// </param>
		public virtual void SetFirstVisibleLine(string lineNumber)
		{
			((GuiTextedit)this.theTestObject).FirstVisibleLine = System.Convert.ToInt32(lineNumber);
		}

		/// <summary>Scrolling position of the text field at the moment
		/// Expanded Control used: GuiTextedit
		/// </summary>
		/// <returns>Type: Int32
		/// </returns>
		public virtual int GetFirstVisibleLine()
		{
			// Reads the value directly from the editor rather than through GetProperty, so
			// ConvertProperty is not applied.
			return ((GuiTextedit)this.theTestObject).FirstVisibleLine;
		}

		/// <summary>Returns the number of the editable text box at the position that you specify.
        /// The position is invalid if it is between two boxes, before the first box, or after the last box.
		/// Returns empty text if you specify an invalid text component.
		/// If you specify a negative number or number larger than the number of text boxes plus two control characters, the control and the text do not change.
		/// Expanded Control used: GuiTextedit
		/// </summary>
		/// <param name="part">Position in the text component
		/// Type: Int32
		/// </param>
        /// <returns>Text at the specified position.
		/// Type: String
		/// </returns>
		public virtual string GetUnprotectedTextPart(int part)
		{
			return ((GuiTextedit)this.theTestObject).GetUnprotectedTextPart(part);
		}

		/// <summary>Adds new text at the line that you specify. If you do not specify a position, the text is added at the end.
		/// The text is rejected and does not appear in the control as follows:If the text control issues a response tone.null* If BACKSPACE, LINE_DELETE, DELETE_RIGHT, ENTER, PF1 or PF4 appear at the beginning of the text area, the field does not  change.* If PF1 or PF4 appears at the end of the text but not as the control character, only the part without PF1 or PF4 is inserted. The PF1/PF4 command is performed.Buffer Exceed: BUFFER_EXCEEDpageUp The text area is changed and also the control.
		/// Expanded Control used: GuiTextedit
		/// </summary>
		/// <param name="part">Position in the text control.
		/// Type: Int32
		/// </param>
		/// <param name="text">String to be added at the position that you specify.
		/// Type: String
		/// </param>
		public virtual bool SetUnprotectedTextPart(int part,string text)
		{
			return ((GuiTextedit)this.theTestObject).SetUnprotectedTextPart(part , text);
		}

		/// <summary>Executes the method that belongs to the control when someone double-clicks the mouse in a visible line in the text field control.
		/// Expanded Control used: GuiTextedit
		/// </summary>
		public override void DoubleClick()
		{
			((GuiTextedit)this.theTestObject).DoubleClick();
		}

		public virtual void SingleFileDropped(string filename)
		{
			((GuiTextedit)this.theTestObject).SingleFileDropped(filename);
		}

		public virtual void PressF4()
		{
			((GuiTextedit)this.theTestObject).PressF4();
		}

		public virtual void PressF1()
		{
			((GuiTextedit)this.theTestObject).PressF1();
		}
		#endregion  Methods
	}
}
