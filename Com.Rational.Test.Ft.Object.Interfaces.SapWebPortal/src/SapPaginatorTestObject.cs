/*
 * Wraps a paginator control as a test object that offers the same fourteen action names as
 * SapGridTestObject, each forwarded by name to the base class's InvokeProxyWithGuiDelay. The five
 * constructors pass their arguments to StatelessGuiSubitemTestObject unchanged. The class declares
 * no fields, so nothing is kept between calls at this level. Each action takes no arguments and
 * returns nothing.
 */
namespace Com.Rational.Test.Ft.Object.Interfaces.SapWebPortal {

    using global::Rational.Test.Ft.Object.Map;
    using global::Rational.Test.Ft.Object;

    /// <summary>
    /// Shares its base class and its whole action list with SapGridTestObject. An action added to
    /// or renamed in one class is not reflected in the other.
    /// </summary>
    public class SapPaginatorTestObject : StatelessGuiSubitemTestObject 
    {
        /// <summary>
        /// Each constructor only chains to the base constructor with the same parameters.
        /// </summary>
        public SapPaginatorTestObject(SpyMappedTestObject mappedObject) : base(mappedObject) {
        }
        
        public SapPaginatorTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor) {
        }
        
        public SapPaginatorTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags) {
        }
        
        public SapPaginatorTestObject(global::Rational.Test.Ft.Object.TestObjectReference reference) : base(reference) {
        }
        
        public SapPaginatorTestObject(TestObject obj) : base(obj) {
        }

        /// <exclude/>
        public void horizontalNextItem() 
        {
            // The quoted name is the action that is sent. The C# method name can change without
            // affecting it, but a typo in the literal changes what is invoked.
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
            // The vertical actions repeat the horizontal set with a vertical prefix in the
            // literal.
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
            // The page input box actions send just the action name and no page value, like the
            // navigation calls above.
            this.InvokeProxyWithGuiDelay("horizontalPageInputBox");
        }
        /// <exclude/>
        public void verticalPageInputBox() 
        {
            this.InvokeProxyWithGuiDelay("verticalPageInputBox");
        }
    }
}
