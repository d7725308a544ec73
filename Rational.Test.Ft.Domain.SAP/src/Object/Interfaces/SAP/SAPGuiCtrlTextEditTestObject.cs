using System;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Object.Map;
using Rational.Test.Ft.Vp;

namespace Rational.Test.Ft.Object.Interfaces.SAP
{
    /// <summary> 
    /// TestObject class to represent SAPGuiCtrlTextEdit test objects.
    /// </summary>
    public class SAPGuiCtrlTextEditTestObject : TextGuiTestObject
    {
        /// <summary>
        /// Constructs a test object of the appropriate class given a mapping.
        /// </summary>
        /// <param name='mappedObject'> test object class-signature pair for object to create </param>
        public SAPGuiCtrlTextEditTestObject( SpyMappedTestObject mappedObject )
            : base( mappedObject )
        {
        }

        /// <summary>
        /// Constructs a test object of the appropriate class given a mapping and an anchor.
        /// </summary>
        /// <param name='mappedObject'> test object class-signature pair for object to create </param>
        /// <param name='anchor'> the anchor for the test object going to be created </param>
        public SAPGuiCtrlTextEditTestObject( SpyMappedTestObject mappedObject, TestObject anchor )
            : base( mappedObject, anchor )
        {
        }

        /// <summary>
        /// Constructs a test object of the appropriate class given a mapping and command flags.
        /// </summary>
        /// <param name='mappedObject'> test object class-signature pair for object to create </param>
        /// <param name='anchor'> the anchor for the test object going to be created </param>
        /// <param name='scriptCommandFlags'> The flags to execute the commands that can not be tabled </param>
        public SAPGuiCtrlTextEditTestObject( SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags )
            : base( mappedObject, anchor, scriptCommandFlags )
        {
        }

        /// <summary>
        /// Constructs a test object using an object reference.
        /// </summary>
        /// <param name="obj"> the TestObject reference of the mapped object </param>
        public SAPGuiCtrlTextEditTestObject( TestObjectReference obj ) : base( obj ) { }

        /// <summary>
        /// Constructs a test object using an TestObject.
        /// </summary>
        /// <param name="obj"> the TestObject of the mapped object </param>
        public SAPGuiCtrlTextEditTestObject( TestObject obj ) : base( obj ) { }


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
        public override object Invoke( System.String method )
        { 
            // The proxy receives the method name "Invoke" plus the signature "(L.String;)", so the
            // script's method name goes through as one string argument. The name and signature
            // strings must match what the proxy side registers, because the call is looked up by
            // text.
            return InvokeProxyWithGuiDelay("Invoke", "(L.String;)", new object[] { method });
        }

        /// <summary>
        /// Calls a method on the object.
        /// </summary>
        /// <param name='method'> a <see cref="System.String"/> representation of the method to call </param>
        /// <param name='methodSignature'> a <see cref="System.String"/> representation of the method signature to call (ie.,"()V") </param>
        /// <param name='args'> a <see cref="System.Object"/> array of the arguments to the method call </param>
        /// <returns> method specific return type </returns>
        public override object Invoke( System.String method, System.String methodSignature, System.Object[] args )
        {
            // The signature describes the three arguments in order: a string, a string and an
            // object array. The args array is passed as one element of the outer array, so the
            // proxy gets exactly three arguments and not args spread out.
            return InvokeProxyWithGuiDelay("Invoke", "(L.String;L.String;[L.Object;)", new System.Object[] { method, methodSignature, args });
        }
    
        /// <summary>
        /// Sets the text of the control.
        /// </summary>
        /// <param name='text'> the new text </param>
        public virtual void SetText( System.String text )
        {
            InvokeProxyWithGuiDelay("SetText", "(L.String;)", new object[] { text });
        }

        /// <summary>
        /// Set selection by using numbers
        /// </summary>
        /// <param name='start'> The first position of the selection </param>
        /// <param name='end'> The end position of the selection </param>
        public virtual void SetSelectionIndexes( int start, int end )
        {
            // "(II)" stands for two int arguments in the order start, end. Swapping them in the
            // array without swapping the signature would still be accepted, but would select the
            // wrong range.
            InvokeProxyWithGuiDelay("SetSelectionIndexes", "(II)", new object[] { start, end });
        }
    
        /// <summary>
        /// Get only editable part of multiple line controls. Part 2 always reaches end
        /// of editable area.
        /// </summary>
        /// <param name='part'> Part index. Value range: [1 .. TextParts] </param>
        /// <returns> The editable part (with changes) </returns>
        public virtual System.String GetUnprotectedTextPart( int part )
        {
            // The cast to string expects the proxy to return a string or null. Any other boxed
            // type makes the cast throw InvalidCastException here, not in the proxy.
            return (System.String)InvokeProxyWithGuiDelay("GetUnprotectedTextPart", "(I)",
				new System.Object[] { part });
        }
    
        /// <summary>
        /// Set only editable part of multiple line controls
        /// </summary>
        /// <param name='part'> Part index. Value range: [1 .. TextParts] </param>
        /// <param name='text'> The editable part (with changes) </param>
        /// <returns> True only when text is set </returns>
        public virtual System.Boolean SetUnprotectedTextPart( int part, System.String text )
        {
            // The cast to bool unboxes the result, so the proxy must return a boxed bool. A null
            // result throws NullReferenceException, because a value type cannot hold null.
            // "(IL.String;)" lists the int part first, then the text, matching the array order.
            return (System.Boolean)InvokeProxyWithGuiDelay("SetUnprotectedTextPart", "(IL.String;)",
				new System.Object[] { part, text });
        }
    
        /// <summary>
        /// Simulates the event where the control has a file dropped onto it. 
        /// </summary>
        /// <param name='filename'> The file name </param>
        public virtual void SingleFileDropped( System.String filename )
        {
            // The file name is forwarded unchanged. Nothing here checks that the file exists
            // before the drop is simulated.
            InvokeProxyWithGuiDelay("SingleFileDropped", "(L.String;)", new object[] { filename });
        }
    
        /// <summary>
        /// Simulates the press of a F1 key
        /// </summary>
        public virtual void PressF1()
        {
            // The overload without a signature or arguments is used for calls that take no
            // parameters. Every call still passes through the GUI delay.
            InvokeProxyWithGuiDelay("PressF1");
        }
    
        /// <summary>
        /// Simulates the press of a F4 key
        /// </summary>
        public virtual void PressF4()
        {
            // This has the same shape as PressF1. Only the proxy method name differs, so the key
            // is chosen by that name string.
            InvokeProxyWithGuiDelay("PressF4");
        }

        /// <summary>
        /// Simulates a double click on the control, as the SAP recorder prints it
        /// </summary>
        public virtual void DoubleClick()
        {
            InvokeProxyWithGuiDelay("DoubleClick");
        }
    
        /// <summary>
        /// Triggers the function code from a context menu entry of the control. If this
        /// function code is available in the context menu of the control is checked at
        /// first. If the control has no context menu, nothing happens.
        /// </summary>
        /// <param name='functionCode'> The function code which should be executed </param>
        public virtual void SelectContextMenuItem( System.String functionCode )
        {
            // The function code is forwarded as is. The doc comment says the availability check
            // and the no-menu case are handled on the proxy side.
            InvokeProxyWithGuiDelay("SelectContextMenuItem", "(L.String;)", new object[] { functionCode });
        }

        /// <summary>
        /// Triggers the function code from a context menu entry of the control by the
        /// entry text. If the entry text is available in the context menu of the control
        /// is checked at first. If the control has no context menu, nothing happens.
        /// </summary>
        /// <param name='text'> The context menu entry text which should be triggered </param>
        public void SelectContextMenuItemByText( System.String text )
        {
            // This method is not virtual, unlike SelectContextMenuItem, so a derived test object
            // cannot override it.
            InvokeProxyWithGuiDelay("SelectContextMenuItemByText", "(L.String;)", new object[] { text });
        }

        /// <summary>
        /// Triggers the function code from a context menu entry of the control by its
        /// position. The top entry has the position 0, the entry below the position 1
        /// and so on. If the position is out of range or if control has no context menu,
        /// nothing happens.
        /// </summary>
        /// <param name='positionDesc'> The position descriptor of the menu item, as integer or string, starts from 0 </param>
        public void SelectContextMenuByPosition( System.String positionDesc )
        {
            // The C# name is SelectContextMenuByPosition, but the proxy name sent is
            // "SelectContextMenuItemByPosition". Renaming either one on its own breaks the lookup.
            // The position travels as a string even when it is numeric, for example "0" for the
            // top entry.
            InvokeProxyWithGuiDelay("SelectContextMenuItemByPosition", "(L.String;)", new object[] { positionDesc });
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
        public TestObject FindByName( System.String name, System.String type )
        {
            // "as TestObject" turns any non-TestObject result, including null, into null instead
            // of throwing. Callers must check for null.
            return InvokeProxyWithGuiDelay("FindByName", "(L.String;L.String;)", new object[] { name, type }) as TestObject;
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
        public TestObject FindById( System.String id, System.Boolean raiseEx )
        {
            // "Z" in the signature marks the bool raiseEx. Even with raiseEx false, the result can
            // still be null through the "as" conversion.
            return InvokeProxyWithGuiDelay("FindById", "(L.String;Z)", new object[] { id, raiseEx }) as TestObject;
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
        public TestObject FindByNameEx( System.String name, System.Int64 type )
        {
            // "J" marks a long, matching the Int64 type. Passing an int here would change the
            // boxed type that the proxy receives.
            return InvokeProxyWithGuiDelay("FindByNameEx", "(L.String;J)", new object[] { name, type }) as TestObject;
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
        public TestObject[] FindAllByName( System.String name, System.String type )
        {
            // The result starts as an empty array, so the method never returns null. If the proxy
            // gives null or anything that is not a TestObject[], the caller gets zero elements.
            TestObject[] resultArray = new TestObject[0];
            // The result is kept as object so that its type can be tested before the cast. A
            // direct cast would throw on a null or mismatched result.
            object tmpresultArray = InvokeProxyWithGuiDelay("FindAllByName", "(L.String;L.String;)", new object[] { name, type });
            // The "is" check is false for null and for arrays of other element types. In those
            // cases the empty default stays.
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
        public TestObject[] FindAllByNameEx( System.String name, System.Int64 type )
        {
            // This method follows the same rule as FindAllByName, so it never returns null. Only
            // the proxy name and the long type argument ("J") differ.
            TestObject[] resultArray = new TestObject[0];
            // The signature "(L.String;J)" must stay in step with the boxed Int64 in the argument
            // array.
            object tmpresultArray = InvokeProxyWithGuiDelay("FindAllByNameEx", "(L.String;J)", new object[] { name, type });
            // Null or a result of another type leaves the empty array in place.
            if (tmpresultArray is TestObject[])
                resultArray = (TestObject[])tmpresultArray;
            // The result is never null, so callers can iterate it without a check.
            return resultArray;
        }

        /// <summary>
        /// Set the focus on this control. Make this control the target of the basic commands.
        /// </summary>
        public virtual void SetFocus()
        {
            // This takes no arguments, so the short overload without a signature is used.
            InvokeProxyWithGuiDelay("SetFocus");
        }
    
        /// <summary>
        /// This function dumps the state of the object to the output having the &lt;on/off
        /// state&gt; for each *compound object* on this level (i.e. explicit objects that
        /// _getObject / getCOu can deliver). The output always has the &lt;on/off state&gt; in
        /// each *compound object* of the element. Nevertheless the compound object can
        /// deliver only a part of its internal states (but always the main part).
        /// </summary>
        /// <param name='innerObject'> the path to the inner object whose sub-level will be dumped </param>
        /// <returns> an array of TestObject is returned </returns>
        public TestObject[] DumpState( System.String innerObject )
        {
            // The direct cast throws InvalidCastException if the proxy returns something other
            // than a TestObject[]. A null result passes through as null. There is no empty-array
            // fallback here, unlike the FindAll methods.
            return (TestObject[])InvokeProxyWithGuiDelay("DumpState", "(L.String;)", new object[] { innerObject });
        }
    
        /// <summary>
        /// This function highlights / unhighlights the defined GuiComponent(s). It will
        /// signal the user each time this GuiComponent now is encountered. The Visualize
        /// call will cause a switch in the information status.
        /// </summary>
        /// <param name='on'> TRUE or FALSE for switch visualization ON or OFF </param>
        /// <param name='innerObject'> the path to the inner object to visualize </param>
        /// <returns> TRUE is returned on success and FALSE on error </returns>
        public System.Boolean Visualize( System.Boolean on, System.String innerObject )
        {
            // The cast unboxes a bool. A null result from the proxy throws instead of reading as
            // false.
            return (System.Boolean)InvokeProxyWithGuiDelay("Visualize", "(ZL.String;)", new object[] { on, innerObject });
        }
    
        /// <summary>
        /// Set first visible row in control
        /// </summary>
        /// <param name='lineNumber'> Line number </param>
        public void SetFirstVisibleLine( System.String lineNumber )
        {
            // This signature ends in "V", unlike the others in this class, and the string must
            // match the proxy's registration exactly. The line number is sent as a string.
            InvokeProxyWithGuiDelay("SetFirstVisibleLine", "(L.String;)V", new object[] { lineNumber });
        }

        /// <summary>
        /// Set first visible row in control, given as a number as the SAP recorder prints it
        /// </summary>
        /// <param name='lineNumber'> Line number </param>
        public void SetFirstVisibleLine( int lineNumber )
        {
            SetFirstVisibleLine( lineNumber.ToString() );
        }
    
        /// <summary>
        /// Get first visible row in control
        /// </summary>
        /// <returns> A Number </returns>
        public System.Int32 GetFirstVisibleLine()
        {
            // The cast unboxes an Int32. The proxy must return a boxed int, not a long or null.
            return (System.Int32)InvokeProxyWithGuiDelay("GetFirstVisibleLine");
        }
    
        #endregion
    }
}
