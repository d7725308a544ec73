using System;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Object.Map;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Vp;
using Array = System.Array;
using Char = System.Char;
using Exception = System.Exception;
using Int32 = System.Int32;
using Thread = System.Threading.Thread;

namespace Rational.Test.Ft.Object.Interfaces.SAP
{
    /// <summary>
    /// TestObject class to represent SAPGuiCtrlToolbar test objects.
    /// </summary>
    public class SAPGuiCtrlToolbarTestObject : GuiTestObject
    {
        /// <summary>
        /// Constructs a test object of the appropriate class given a mapping.
        /// </summary>
        /// <param name='mappedObject'> test object class-signature pair for object to create </param>
        public SAPGuiCtrlToolbarTestObject( SpyMappedTestObject mappedObject )
            : base( mappedObject )
        {
        }

        /// <summary>
        /// Constructs a test object of the appropriate class given a mapping and an anchor.
        /// </summary>
        /// <param name='mappedObject'> test object class-signature pair for object to create </param>
        /// <param name='anchor'> the anchor for the test object going to be created </param>
        public SAPGuiCtrlToolbarTestObject( SpyMappedTestObject mappedObject, TestObject anchor )
            : base( mappedObject, anchor )
        {
        }

        /// <summary>
        /// Constructs a test object of the appropriate class given a mapping and command flags.
        /// </summary>
        /// <param name='mappedObject'> test object class-signature pair for object to create </param>
        /// <param name='anchor'> the anchor for the test object going to be created </param>
        /// <param name='scriptCommandFlags'> The flags to execute the commands that can not be tabled </param>
        public SAPGuiCtrlToolbarTestObject( SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags )
            : base( mappedObject, anchor, scriptCommandFlags )
        {
        }
    
        /// <summary>
        /// Constructs a test object using an object reference.
        /// </summary>
        /// <param name="obj"> the TestObject reference of the mapped object </param>
        public SAPGuiCtrlToolbarTestObject( TestObjectReference obj ) : base( obj ) { }

        /// <summary>
        /// Constructs a test object using an TestObject.
        /// </summary>
        /// <param name="obj"> the TestObject of the mapped object </param>
        public SAPGuiCtrlToolbarTestObject( TestObject obj ) : base( obj ) { }

        //
        // Methods
        //
    
        #region ----------- script methods -----------

        /// <summary>
        /// Calls a method on the object.
        /// </summary>
        /// <param name='method'> a <see cref="System.String"/> representation of the method to call </param>
        /// <returns> method specific return type </returns>
        /// <seealso cref='Invoke(string, string, object[])'/>
        public override object Invoke( string method )
        {
            // The proxy name "Invoke" and the signature "(L.String;)" are matched as text. The
            // script method name is the only argument.
            return InvokeProxyWithGuiDelay( "Invoke", "(L.String;)", new object[] { method } );
        }

        /// <summary>
        /// Calls a method on the object.
        /// </summary>
        /// <param name='method'> a <see cref="System.String"/> representation of the method to call </param>
        /// <param name='methodSignature'> a <see cref="System.String"/> representation of the method signature to call (ie.,"()V") </param>
        /// <param name='args'> a <see cref="System.Object"/> array of the arguments to the method call </param>
        /// <returns> method specific return type </returns>
        public override object Invoke( string method, string methodSignature, object[] args )
        {
            // The args array is wrapped as the third element, so the proxy always sees three
            // arguments whatever the length of args.
            return InvokeProxyWithGuiDelay( "Invoke", "(L.String;L.String;[L.Object;)", new object[] { method, methodSignature, args } );
        }

        /// <summary>
        /// Simulates the press of a button with the id on the tool bar.
        /// </summary>
        /// <param name='id'> The ID of the button that should be triggered. </param>
        public virtual void PressButton( string id )
        {
            // The argument array holds the single button ID, in the position that the signature
            // describes: one string.
            // The proxy name "PressButton" picks the operation. The signature and array must line
            // up one to one.
            InvokeProxyWithGuiDelay( "PressButton", "(L.String;)", new object[] { id } );
        }

        /// <summary>
        /// Simulates the press of a button with the id in the context menu.
        /// </summary>
        /// <param name='id'> The ID of the button that should be pressed. </param>
        public virtual void PressContextButton( string id )
        {
            // A context-menu button is addressed by ID, like toolbar buttons, but under a
            // different proxy name.
            InvokeProxyWithGuiDelay( "PressContextButton", "(L.String;)", new object[] { id } );
        }

        /// <summary>
        /// Get menu item id from position number.
        /// </summary>
        /// <param name='pos'> The position of the context menu item, from zero </param>
        /// <returns> A string of the context menu item's id. </returns>
        public virtual string GetMenuItemIdFromPosition( int pos )
        {
            // "(I)" marks the int position, which starts at zero. The result is cast to string, so
            // a non-string result throws.
            return (string)InvokeProxyWithGuiDelay( "GetMenuItemIdFromPosition", "(I)", new object[] { pos } );
        }
    
        /// <summary>
        /// Get button id from position number.
        /// </summary>
        /// <param name='pos'> The position of the button, from zero </param>
        /// <returns> A string of the button's id. </returns>
        public virtual string GetButtonId( int pos )
        {
            // The position starts at zero. The cast accepts a string or null.
            return (string)InvokeProxyWithGuiDelay( "GetButtonId", "(I)", new object[] { pos } );
        }
    
        /// <summary>
        /// Get button icon name from position number.
        /// </summary>
        /// <param name='pos'> The position of the button, from zero </param>
        /// <returns> A string of the button's icon. </returns>
        public virtual string GetButtonIcon( int pos )
        {
            // The position starts at zero. The cast accepts a string or null.
            return (string)InvokeProxyWithGuiDelay( "GetButtonIcon", "(I)", new object[] { pos } );
        }
    
        /// <summary>
        /// Get button type from position number.
        /// </summary>
        /// <param name='pos'> The position of the button, from zero </param>
        /// <returns> A string of the button's type </returns>
        public virtual string GetButtonType( int pos )
        {
            // The position starts at zero. The button type comes back as a string, not as a
            // number.
            return (string)InvokeProxyWithGuiDelay( "GetButtonType", "(I)", new object[] { pos } );
        }
    
        /// <summary>
        /// Get button state from position number.
        /// </summary>
        /// <param name='pos'> The position of the button, from zero </param>
        /// <returns> True if the button is enabled. </returns>
        public virtual bool GetButtonEnabled( int pos )
        {
            // The cast unboxes a bool, so a null or non-bool result throws rather than reading as
            // disabled.
            return (bool)InvokeProxyWithGuiDelay( "GetButtonEnabled", "(I)", new object[] { pos } );
        }
    
        /// <summary>
        /// Get button text from position number.
        /// </summary>
        /// <param name='pos'> The position of the button, from zero </param>
        /// <returns> A string of the button's text. </returns>
        public virtual string GetButtonText( int pos )
        {
            // The position starts at zero. The cast accepts a string or null.
            return (string)InvokeProxyWithGuiDelay( "GetButtonText", "(I)", new object[] { pos } );
        }
    
        /// <summary>
        /// Get button check state from position number.
        /// </summary>
        /// <param name='pos'> The position of the button, from zero </param>
        /// <returns> True if the button is checked. </returns>
        public virtual bool GetButtonChecked( int pos )
        {
            // The cast unboxes a bool, so the proxy must always return a boxed bool for any valid
            // position.
            return (bool)InvokeProxyWithGuiDelay( "GetButtonChecked", "(I)", new object[] { pos } );
        }
    
        /// <summary>
        /// Get button tooltip from position number.
        /// </summary>
        /// <param name='pos'> The position of the button, from zero </param>
        /// <returns> A string of the button's tooltip. </returns>
        public virtual string GetButtonTooltip( int pos )
        {
            // The position starts at zero. The cast accepts a string or null.
            return (string)InvokeProxyWithGuiDelay( "GetButtonTooltip", "(I)", new object[] { pos } );
        }

        /// <summary>
        /// Simulates the press of a sub menu entry.
        /// </summary>
        /// <param name='id'> The ID of the menu that should be triggered. </param>
        public virtual void SelectMenuItem( string id )
        {
            // A sub-menu entry is addressed by ID, unlike SelectMenuItemByText, which goes by
            // text.
            InvokeProxyWithGuiDelay( "SelectMenuItem", "(L.String;)", new object[] { id } );
        }
    
        /// <summary>
        /// Simulates the press of the button with the text in the context menu.
        /// </summary>
        /// <param name='text'> The text of the button that should be pressed. </param>
        public virtual void SelectMenuItemByText( string text )
        {
            // The text is forwarded unchanged. Matching against the entry text happens on the
            // proxy side.
            InvokeProxyWithGuiDelay( "SelectMenuItemByText", "(L.String;)", new object[] { text } );
        }

        /// <summary>
        /// Triggers the function code from a context menu entry of the control. If this
        /// function code is available in the context menu of the control is checked at
        /// first. If the control has no context menu, nothing happens.
        /// </summary>
        /// <param name='functionCode'> The function code which should be executed </param>
        public virtual void SelectContextMenuItem( string functionCode )
        {
            // The function code is forwarded unchanged. The doc comment says the no-menu case does
            // nothing.
            InvokeProxyWithGuiDelay( "SelectContextMenuItem", "(L.String;)", new object[] { functionCode } );
        }

        /// <summary>
        /// Triggers the function code of a context menu entry of the control by its position.
        /// The top entry has the position 0, the entry below the position 1, and so on.
        /// If the position is out of range or if control has no context menu, nothing happens.
        /// </summary>
        /// <param name='positionDesc'> The position of the menu item, as integer or string, from zero </param>
        public void SelectContextMenuByPosition( string positionDesc )
        {
            // The C# method name lacks "Item", but the proxy name includes it. Both strings must
            // stay as they are. The position is sent as a string, for example "1" for the second
            // entry.
            InvokeProxyWithGuiDelay( "SelectContextMenuItemByPosition", "(L.String;)", new object[] { positionDesc } );
        }

        /// <summary>
        /// Find a child element below the context element by its name and type. If the
        /// element cannot be found, null is returned. Note that by this function only
        /// the children data of the current element will be updated and no change in the
        /// position of another element due to a change of current element will be accounted.
        /// </summary>
        /// <param name='name'> The name of the wanted element. </param>
        /// <param name='type'> The type of the wanted element. </param>
        /// <returns> The wanted element is returned. </returns>
        public TestObject FindByName( string name, string type )
        {
            // "as" turns a result that is not a TestObject into null, so a missing element gives
            // null.
            return InvokeProxyWithGuiDelay( "FindByName", "(L.String;L.String;)", new object[] { name, type } ) as TestObject;
        }

        /// <summary>
        /// Find a child element below the context element by its ID. If the element cannot
        /// be found, null is returned. Note that by this function only the children data
        /// of the current element will be updated and no change in the position of another
        /// element due to a change of current element will be accounted.
        /// </summary>
        /// <param name='id'> The ID of the wanted element. </param>
        /// <param name='raiseEx'> TRUE: an exception will be raised on error case </param>
        /// <returns> The wanted element is returned. </returns>
        public TestObject FindById( string id, bool raiseEx )
        {
            // "Z" matches the bool raiseEx. A null result still comes back as null through "as".
            return InvokeProxyWithGuiDelay( "FindById", "(L.String;Z)", new object[] { id, raiseEx } ) as TestObject;
        }

        /// <summary>
        /// Find a child element below the context element by its name and type. If the
        /// element cannot be found, null is returned. Note that by this function only
        /// the children data of the current element will be updated and no change in the
        /// position of another element due to a change of current element will be accounted.
        /// </summary>
        /// <param name='name'> The name of the wanted element </param>
        /// <param name='type'> The type of the wanted element </param>
        /// <returns> The wanted element is returned </returns>
        public TestObject FindByNameEx( string name, long type )
        {
            // "J" matches the long type. The boxed Int64 must stay a long.
            return InvokeProxyWithGuiDelay( "FindByNameEx", "(L.String;J)", new object[] { name, type } ) as TestObject;
        }
    
        /// <summary>
        /// Find an array of child elements below the context element by their name and
        /// type. If no children has been found it returns an array with zero elements.
        /// Note that by this function only the children data of the current element will
        /// be updated and no change in the position of another element due to a change
        /// of current element will be accounted.
        /// </summary>
        /// <param name='name'> The name of the wanted element. </param>
        /// <param name='type'> The type of the wanted element. </param>
        /// <returns> An array of the wanted elements is returned. </returns>
        public TestObject[] FindAllByName( string name, string type )
        {
            // The empty default guarantees a non-null return.
            TestObject[] resultArray = new TestObject[0];
            // The result is held as object so that its type can be tested before the cast.
            object tmpresultArray = InvokeProxyWithGuiDelay( "FindAllByName", "(L.String;L.String;)", new object[] { name, type } );
            // Null or a result of another type fails the test, and the empty array is returned.
            if (tmpresultArray is TestObject[])
                resultArray = (TestObject[])tmpresultArray;
            // The caller always gets an array with Length 0 or more.
            return resultArray;
        }
    
        /// <summary>
        /// Find an array of child elements below the context element by their name and
        /// type. If no children has been found it returns an array with zero elements.
        /// Note that by this function only the children data of the current element will
        /// be updated and no change in the position of another element due to a change
        /// of current element will be accounted.
        /// </summary>
        /// <param name='name'> The name of the wanted element </param>
        /// <param name='type'> The type of the wanted element </param>
        /// <returns> An array of the wanted elements is returned </returns>
        public TestObject[] FindAllByNameEx( string name, long type )
        {
            // The empty default guarantees a non-null return, as in FindAllByName.
            TestObject[] resultArray = new TestObject[0];
            // The signature "(L.String;J)" must match the long type argument.
            object tmpresultArray = InvokeProxyWithGuiDelay( "FindAllByNameEx", "(L.String;J)", new object[] { name, type } );
            // Null or a result of another type leaves the empty array in place.
            if (tmpresultArray is TestObject[])
                resultArray = (TestObject[])tmpresultArray;
            // The caller always gets an array with Length 0 or more.
            return resultArray;
        }

        #endregion
    }
}
