/*
 * Wraps a grid control as a test object whose scrolling and paging actions are each forwarded by
 * name to the base class's InvokeProxyWithGuiDelay. The five constructors only hand their
 * arguments to StatelessGuiSubitemTestObject. The class declares no fields, so any state it relies
 * on belongs to the base object. Each action method takes no arguments, returns nothing and sends
 * a single string literal naming the action.
 */
namespace Com.Rational.Test.Ft.Object.Interfaces.SapWebPortal {

    using global::Rational.Test.Ft.Object.Map;
    using global::Rational.Test.Ft.Object;

    /// <summary>
    /// Inherits all subitem and GUI behavior from StatelessGuiSubitemTestObject and adds only
    /// fourteen named actions: six horizontal, six vertical and two page input box calls.
    /// </summary>
    public class SapGridTestObject : StatelessGuiSubitemTestObject 
    {
        /// <summary>
        /// Every constructor forwards its arguments unchanged to the base constructor with the same
        /// parameters and runs no code of its own.
        /// </summary>
        public SapGridTestObject(SpyMappedTestObject mappedObject) : base(mappedObject) {
        }
        
        public SapGridTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor) {
        }
        
        public SapGridTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags) {
        }
        
        public SapGridTestObject(global::Rational.Test.Ft.Object.TestObjectReference reference) : base(reference) {
        }
        
        public SapGridTestObject(TestObject obj) : base(obj) {
        }

        /// <exclude/>
        public void horizontalNextItem() 
        {
            // The string literal is what gets sent, not the C# method name. Renaming a method here
            // leaves the invoked action unchanged, while editing the literal changes it.
            this.InvokeProxyWithGuiDelay("horizontalNextItem");
        }
        /// <exclude/>
        public void horizontalNextPage() 
        {
            this.InvokeProxyWithGuiDelay("horizontalNextPage");
        }
        /// <exclude/>
        public void horizontalLastItem() 
        {
            this.InvokeProxyWithGuiDelay("horizontalLastItem");
        }
        /// <exclude/>
        public void horizontalPrevItem() 
        {
            this.InvokeProxyWithGuiDelay("horizontalPrevItem");
        }
        /// <exclude/>
        public void horizontalPrevPage() 
        {
            this.InvokeProxyWithGuiDelay("horizontalPrevPage");
        }
        /// <exclude/>
        public void horizontalFirstItem() 
        {
            this.InvokeProxyWithGuiDelay("horizontalFirstItem");
        }
        /// <exclude/>
        public void verticalNextItem() 
        {
            // The vertical actions mirror the horizontal ones name for name, differing only in the
            // prefix of the literal passed.
            this.InvokeProxyWithGuiDelay("verticalNextItem");
        }
        /// <exclude/>
        public void verticalNextPage() 
        {
            this.InvokeProxyWithGuiDelay("verticalNextPage");
        }
        /// <exclude/>
        public void verticalLastItem() 
        {
            this.InvokeProxyWithGuiDelay("verticalLastItem");
        }
        /// <exclude/>
        public void verticalPrevItem() 
        {
            this.InvokeProxyWithGuiDelay("verticalPrevItem");
        }
        /// <exclude/>
        public void verticalPrevPage() 
        {
            this.InvokeProxyWithGuiDelay("verticalPrevPage");
        }
        /// <exclude/>
        public void verticalFirstItem() 
        {
            this.InvokeProxyWithGuiDelay("verticalFirstItem");
        }
        /// <exclude/>
        public void horizontalPageInputBox() 
        {
            // The page input box actions are sent the same way as the others, with only the action
            // name and no page value.
            this.InvokeProxyWithGuiDelay("horizontalPageInputBox");
        }
        /// <exclude/>
        public void verticalPageInputBox() 
        {
            this.InvokeProxyWithGuiDelay("verticalPageInputBox");
        }
    }
}
