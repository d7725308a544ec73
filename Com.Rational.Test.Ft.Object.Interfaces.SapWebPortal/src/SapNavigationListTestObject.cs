/*
 * Wraps a navigation list as a GuiTestObject with click, expand and collapse actions, each
 * forwarded by name through InvokeProxyWithGuiDelay. The constructors only pass their arguments to
 * the base.
 */
namespace Com.Rational.Test.Ft.Object.Interfaces.SapWebPortal {

    using global::Rational.Test.Ft.Object.Map;
    using global::Rational.Test.Ft.Object;

    public class SapNavigationListTestObject : GuiTestObject 
    {
        public SapNavigationListTestObject(SpyMappedTestObject mappedObject) : base(mappedObject) {
        }
        
        public SapNavigationListTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor) {
        }
        
        public SapNavigationListTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags) {
        }
        
        public SapNavigationListTestObject(global::Rational.Test.Ft.Object.TestObjectReference reference) : base(reference) {
        }
        
        public SapNavigationListTestObject(TestObject obj) : base(obj) {
        }

        /// <exclude/>
        public void click(global::Rational.Test.Ft.Script.Subitem item) 
        {
            // Unlike the no-argument calls, this one sends a signature string together with a
            // one-element array holding item. If the parameter list changes, the descriptor and
            // the array must change together.
            this.InvokeProxyWithGuiDelay("click", "(L.script.Subitem;)", new object[] { item });
        }
        /// <exclude/>
        public void expand() 
        {
            // expand and collapse send only the action name and take no target item.
            this.InvokeProxyWithGuiDelay("expand");
        }
        /// <exclude/>
        public void collapse() 
        {
            this.InvokeProxyWithGuiDelay("collapse");
        }
    }
}
