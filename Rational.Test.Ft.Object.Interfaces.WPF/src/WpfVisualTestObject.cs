namespace Rational.Test.Ft.Object.Interfaces.WPF {
    using System;
    using System.Drawing;
    using Rational.Test.Ft.Object.Map;

        /// <summary>Object interface definition for Windows Presentation Foundation objects.</summary>
    public class WpfVisualTestObject : GuiTestObject {
            /// <summary>Constructor meant for use by implementation of this test object type.</summary>
            /// <param name="mappedObject">identifying information</param>
            public WpfVisualTestObject(SpyMappedTestObject mappedObject)
                : base(mappedObject) { }

            /// <summary>Constructor meant for use by implementation of this test object type.</summary>
            /// <param name="mappedObject">identifying information</param>
            /// <param name="anchor">context needed to find this object among similar ones</param>
            public WpfVisualTestObject(SpyMappedTestObject mappedObject, TestObject anchor)
                : base(mappedObject, anchor) { }

            /// <summary>Constructor meant for use by implementation of this test object type.</summary>
            /// <param name="mappedObject">identifying information</param>
            /// <param name="anchor">context needed to find this object among similar ones</param>
            /// <param name="scriptCommandFlags">script command flags</param>
            public WpfVisualTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags)
                : base(mappedObject, anchor, scriptCommandFlags) { }

            /// <summary>Reference constructor.</summary>
            /// <param name="ref_Renamed">reference to wrap</param>
            public WpfVisualTestObject(TestObjectReference ref_Renamed)
                : base(ref_Renamed) { }

            /// <summary>Copy constructor, meant for use by subclass copy constructors.</summary>
            /// <param name="obj">subclass instance to make a copy of</param>
            public WpfVisualTestObject(TestObject obj)
                : base(obj) { }

            /// <summary>Get all children of this test object whose bounding rectangle intersects the specified point in screen coordinates.</summary>
            /// <param name="screenPt">point</param>
            /// <returns>found children</returns>
            public GuiTestObject[] GetChildrenAtPoint(Point screenPt) {
                // The "(L.Point;)" string is the signature the proxy uses to select the overload;
                // it must match the single Point argument passed here.
                return (GuiTestObject[]) InvokeProxy("getChildrenAtPoint", "(L.Point;)", new object[] { screenPt });
            }

            /// <summary>Get this test object's logical parent.</summary>
            /// <returns>logical parent or null if none.</returns>
            public TestObject GetLogicalParent() {
                TestObject retval = (TestObject) InvokeProxy("getLogicalParent");
                // The proxy may hand back a CrossDomainContainer rather than a usable test object;
                // it is resolved through GetDescribedObject so callers get a described object. A
                // null result (no logical parent) is returned as is.
                if (retval != null  &&  retval is CrossDomainContainer) {
                    retval = GetDescribedObject((CrossDomainContainer) retval);
                }
                return retval;
            }

            /// <summary>Get all logical children of this test object.</summary>
            /// <returns>logical children</returns>
            public TestObject[] GetLogicalChildren() {
                TestObject[] retval = (TestObject[]) InvokeProxy("getLogicalChildren");
                if (retval != null) {
                    // Each element from the proxy is passed through GetDescribedObjects, so
                    // container results are resolved just as the single-parent getters resolve
                    // them.
                    retval = GetDescribedObjects(retval);
                }
                else {
                    // A null proxy result becomes an empty array, so callers can iterate without a
                    // null check; "no children" and "proxy returned nothing" look the same.
                    retval = new TestObject[0];
                }
                return retval;
            }

            /// <summary>Get all visual children of this test object.</summary>
            /// <returns>visual children</returns>
            public TestObject[] GetVisualChildren() {
                TestObject[] retval = (TestObject[]) InvokeProxy("getVisualChildren");
                if (retval != null) {
                    retval = GetDescribedObjects(retval);
                }
                else {
                    // Same rule as GetLogicalChildren: null from the proxy becomes an empty array,
                    // never null.
                    retval = new TestObject[0];
                }
                return retval;
            }

            /// <summary>Get this test object's visual parent.</summary>
            /// <returns>visual parent or null if none.</returns>
            public TestObject GetVisualParent() {
                TestObject retval = (TestObject) InvokeProxy("getVisualParent");
                // Mirrors GetLogicalParent: only a CrossDomainContainer is resolved, any other
                // object or null passes through unchanged.
                if (retval != null  &&  retval is CrossDomainContainer) {
                    retval = GetDescribedObject((CrossDomainContainer) retval);
                }
                return retval;
            }
        }
}
