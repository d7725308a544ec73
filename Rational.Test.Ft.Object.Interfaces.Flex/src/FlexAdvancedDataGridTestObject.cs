/*
 * Exposes advanced data grid actions to test scripts. Each call is forwarded to
 * InvokeProxyWithGuiDelay with an action name, a parameter descriptor and an argument array. The
 * four-argument headerClick ends a chain: the shorter overloads fill in defaults ("0" for
 * keyModifier, an empty Text for headerPart, "1" for triggerEvent) and call the next longer form.
 * columnStretch wraps plain integers into Index and Position subitems and reuses the resizeColumns
 * action.
 */
using System;

namespace Rational.Test.Ft.Object.Interfaces.Flex
{
    using Rational.Test.Ft.Object;
    using Rational.Test.Ft.Object.Map;
    using Rational.Test.Ft.Script;
    using Rational.Test.Ft.Vp;
    
    //2005-10-19
    ///<summary> 
    ///Provides access methods for the AdvancedDataGrid component testobject.
    ///@since   May 2005
    ///</summary>
    public class FlexAdvancedDataGridTestObject : FlexListBaseTestObject
    {
        /// <summary>
        /// Constructors mirror those of FlexListBaseTestObject and forward their arguments
        /// unchanged.
        /// </summary>
        public FlexAdvancedDataGridTestObject(SpyMappedTestObject mappedObject)
            : base(mappedObject)
        {
        }
        public FlexAdvancedDataGridTestObject(SpyMappedTestObject mappedObject, TestObject anchor)
            : base(mappedObject, anchor)
        {
        }
        public FlexAdvancedDataGridTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags)
            : base(mappedObject, anchor, scriptCommandFlags)
        {
        }
        public FlexAdvancedDataGridTestObject(TestObject obj) : base(obj)
        {
        }
        public FlexAdvancedDataGridTestObject(TestObjectReference obj)
            : base(obj)
        {
        }
        //2005-09-09
        public virtual void headerClick(Subitem index)
        {
            // This single-subitem form is told apart from the four-argument headerClick only by
            // its descriptor and argument count.
            InvokeProxyWithGuiDelay("headerClick", "(L.script.Subitem;)", 
                new object[] {index}
            );
        }
        //2005-09-09
        public virtual void headerShift(Subitem newIndex, Subitem oldIndex)
        {
            // Arguments go in the order newIndex, then oldIndex, which is the same order the
            // descriptor lists them in.
            InvokeProxyWithGuiDelay("headerShift", "(L.script.Subitem;L.script.Subitem;)", 
                new object[] {newIndex, oldIndex}
            );
        }
        //2005-09-09
        public virtual void resizeColumns(Subitem index, Subitem position)
        {
            InvokeProxyWithGuiDelay("resizeColumns", "(L.script.Subitem;L.script.Subitem;)", 
                new object[] {index, position}
            );
        }
        //2005-09-19
        public virtual void columnStretch(int index, int position)
        {
            // Sends the "resizeColumns" action rather than its own name, so columnStretch(2, 150)
            // produces the same call as resizeColumns(new Index(2), new Position(150)).
            InvokeProxyWithGuiDelay("resizeColumns", "(L.script.Subitem;L.script.Subitem;)", 
                new object[] {new Index(index), new Position (position)}
            );
        }
        public virtual void changeFocus()
        {
            // The name-only overload is used, so no descriptor or arguments are sent.
            InvokeProxyWithGuiDelay("changeFocus");
        }
        public virtual void columnShift(Subitem indexTo,Subitem indexFrom)
        {
            InvokeProxyWithGuiDelay("columnShift", "(L.script.Subitem;L.script.Subitem;)", 
                new object[] {indexTo, indexFrom}
            );
        }
        public virtual void collapse(Subitem groupName)
        {
            InvokeProxyWithGuiDelay("collapse", "(L.script.Subitem;)", 
                new object[] {groupName}
            );
        }
        public virtual void expand(Subitem groupName)
        {
            InvokeProxyWithGuiDelay("expand", "(L.script.Subitem;)", 
                new object[] {groupName}
            );
        }
        public virtual void headerClick(Subitem colHeader, Subitem headerPart)
        {
            // The key modifier defaults to the string "0", and the three-argument overload then
            // adds the trigger event.
            string keyModifier = "0";
            headerClick (colHeader, keyModifier, headerPart);
        }
        public virtual void headerClick(Subitem colHeader, string keyModifier)
        {
            // An empty Text subitem stands in for headerPart when only a modifier is given.
            Subitem headerPart = new Text ("");
            headerClick (colHeader, keyModifier, headerPart);
        }
        public virtual void headerClick(Subitem colHeader, string keyModifier, Subitem headerPart)
        {
            // triggerEvent defaults to "1" before the call reaches the four-argument form.
            string triggerEvent = "1";
            headerClick (colHeader, keyModifier, headerPart, triggerEvent);
        }
        public virtual void headerClick(Subitem colHeader, string keyModifier, Subitem headerPart, string triggerEvent)
        {
            // The descriptor lists subitem, string, subitem and string in array order. For
            // example, headerClick(col, "0") arrives here with {col, "0", Text(""), "1"}.
            InvokeProxyWithGuiDelay("headerClick", "(L.script.Subitem;L.String;L.script.Subitem;L.String;)", 
                new object[] {colHeader, keyModifier, headerPart, triggerEvent}
            );
        }
    }
}
