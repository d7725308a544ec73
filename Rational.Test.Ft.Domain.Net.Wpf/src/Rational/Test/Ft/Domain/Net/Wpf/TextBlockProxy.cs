/*
 * Presents a WPF TextBlock as a label that is always mapped, and supplies its text as test data
 * and as a descriptive name. Its inline elements are exposed as children. Mouse events are not
 * handled here but are passed up the visual tree to an ancestor's proxy.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Collections;

using Rational.Test.Ft;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Sys;
using System.Windows.Media;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
    /// <summary>
    /// WPF TextBlockProxy object
    /// </summary>
    [ThreadingModel(ThreadingModel.STA)]
    public class TextBlockProxy : FrameworkElementProxy
    {
        /// <summary>
        /// Typed reference to the wrapped TextBlock, cast once in the constructor.
        /// </summary>
        private TextBlock myTestObject;
        public TextBlockProxy(NetTestDomainImplementation domain, Rational.Test.Ft.Domain.IChannel channel, object theTestObject)
            : base(domain, channel, theTestObject)
        {
            this.myTestObject = (TextBlock)theTestObject;
        }

        public override bool ShouldBeMapped()
        {
            return true;
        }

        /// <summary>
        /// Return the role of this object.
        /// </summary>
        /// <returns>Label</returns>
        public override string GetRole()
        {
            return "Label";
        }

        /// <summary>
        /// Climbs the parent chain, skipping parents that are not Visuals, and stops at the first
        /// Visual whose proxy should be mapped. If none qualifies, parentProxy still holds the
        /// proxy of the last Visual ancestor visited, and that proxy receives the event. With no
        /// Visual ancestor at all, the event is dropped.
        /// </summary>
        public override void ProcessMouseEvent(IMouseActionInfo action)
        {
            DependencyObject parent = WpfUtil.GetParent(this.myTestObject);
            ProxyTestObject parentProxy = null;
            while (parent != null)
            {

                if (parent is Visual)
                {
                    parentProxy = domain.GetProxy(parent, channel);
                    if (parentProxy.ShouldBeMapped())
                    {
                        break;
                    }
                }
                parent = WpfUtil.GetParent(parent);
            }
            if (parentProxy != null)
            {
                parentProxy.ProcessMouseEvent(action);
            }


        }

        /// <summary>
        /// Adds plain text to the data types inherited from the base proxy.
        /// </summary>
        public override Hashtable GetTestDataTypes()
        {
            Hashtable typeHash = base.GetTestDataTypes();
            typeHash.Add(TESTDATA_TEXT, TESTDATA_TEXT_DESCRIPTION);
            return typeHash;

        }

        /// <summary>
        /// Gets testdata by testdatatype
        /// </summary>
        public override Rational.Test.Ft.Vp.ITestData GetTestData(string testDataType)
        {
            Rational.Test.Ft.Vp.ITestData anyData = null;
            if (testDataType == TESTDATA_TEXT)
            {
                anyData = new Rational.Test.Ft.Vp.Impl.TestDataText(((TextBlock)theTestObject).Text);
            }
            else
            {
                anyData = base.GetTestData(testDataType);
            }
            return anyData;
        }

        /// <summary>
        /// Null or whitespace-only text falls back to the base name. Otherwise the text passes
        /// through ProxyUtilities.GetIdentifier with a limit of 128.
        /// </summary>
        public override String GetDescriptiveName()
        {
            string text = myTestObject.Text;
            if (text == null || text.Trim().Length == 0)
            {
                return base.GetDescriptiveName();
            }
            return ProxyUtilities.GetIdentifier(text, 128);
        }

        /// <summary>
        /// Returns null rather than an empty array when there are no inlines. Otherwise it returns
        /// one proxy per top-level inline, in order.
        /// </summary>
        public override ProxyTestObject[] GetChildren()
        {
            ProxyTestObject[] children = null;
            InlineCollection inlines = myTestObject.Inlines;
            if (inlines != null && inlines.Count > 0)
            {
                System.Collections.Generic.IEnumerator<Inline> childEnum = inlines.GetEnumerator();
                children = new ProxyTestObject[inlines.Count];
                int counter = 0;
                while (childEnum.MoveNext())
                {
                    children[counter++] = domain.GetProxy(childEnum.Current, channel);
                }
            }
            return children;
        }
    }
}
