using System;
using System.Collections;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Object.Map;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Vp;

namespace Rational.Test.Ft.Object
{
	/// <summary>
	/// Script-side wrapper of one object of the application under test. The object is reached
	/// through a TestObjectReference: given at construction, or found from a mapped object under
	/// its anchor each time the script uses it.
	/// </summary>
	public class TestObject
	{
		/// <summary>
		/// Kinds of test objects that proxies can name as supported.
		/// </summary>
		public const string TOOLTIP = "Tooltip";
		public const string PDF_TOP_LEVEL_WINDOW = "PdfTopLevelWindow";

		private const int FIND_TRIES = 10;
		private const long FIND_RETRY_DELAY = 250;

		private static Hashtable testObjectClasses = new Hashtable();

		private SpyMappedTestObject mappedObject;
		private TestObject anchor;
		private long scriptCommandFlags;
		private TestObjectReference reference;

		public TestObject(SpyMappedTestObject mappedObject) : this(mappedObject, null, 0)
		{
		}

		public TestObject(SpyMappedTestObject mappedObject, TestObject anchor) : this(mappedObject, anchor, 0)
		{
		}

		public TestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags)
		{
			this.mappedObject = mappedObject;
			this.anchor = anchor;
			this.scriptCommandFlags = scriptCommandFlags;
		}

		public TestObject(TestObjectReference reference)
		{
			this.reference = reference;
		}

		public TestObject(TestObject obj)
		{
			this.mappedObject = obj.mappedObject;
			this.anchor = obj.anchor;
			this.scriptCommandFlags = obj.scriptCommandFlags;
			this.reference = obj.reference;
		}

		/// <summary>
		/// The reference this object was made with, or the one found now for its mapped object.
		/// </summary>
		public TestObjectReference GetReference()
		{
			if (reference != null)
				return reference;
			return new TestObjectReference(mappedObject.Find(anchor, GetMappedPath()));
		}

		/// <summary>
		/// The mapped objects from the top of the anchor chain down to this one.
		/// </summary>
		private ArrayList GetMappedPath()
		{
			ArrayList path = anchor != null && anchor.mappedObject != null ? anchor.GetMappedPath() : new ArrayList();
			path.Add(mappedObject);
			return path;
		}

		/// <summary>
		/// The value of the object's property of that name.
		/// </summary>
		public object GetProperty(string propertyName)
		{
			return InvokeProxy("getProperty", "(L.String;)", new object[] { propertyName });
		}

		/// <summary>
		/// Sets the object's property of that name to the value.
		/// </summary>
		public void SetProperty(string propertyName, object propertyValue)
		{
			InvokeProxy("setProperty", "(L.String;L.Object;)", new object[] { propertyName, propertyValue });
		}

		/// <summary>
		/// The test objects below this one (its children only, or all its descendants, as the
		/// anchor says) that have all the anchor's properties.
		/// </summary>
		public TestObject[] Find(Anchor anchor)
		{
			ProxyTestObject proxy = GetReference().GetProxy();
			ArrayList found = (ArrayList)proxy.GetChannel().Send(new FindRunnable(proxy, anchor));
			TestObject[] objects = new TestObject[found.Count];
			for (int i = 0; i < found.Count; i++)
				objects[i] = Create((ProxyTestObject)found[i]);
			return objects;
		}

		private class FindRunnable : ChannelRunnable
		{
			private ProxyTestObject root;
			private Anchor anchor;
			private ArrayList found = new ArrayList();

			public FindRunnable(ProxyTestObject root, Anchor anchor)
			{
				this.root = root;
				this.anchor = anchor;
			}

			public override object Send()
			{
				Search(root);
				return found;
			}

			private void Search(ProxyTestObject parent)
			{
				ProxyTestObject[] children = parent.GetChildren();
				for (int i = 0; children != null && i < children.Length; i++)
				{
					children[i] = Sys.Graphical.DescribedObject.FindInDomains(children[i]);
					if (Matches(children[i]))
						found.Add(children[i]);
					if (!anchor.IsChildOnly())
						Search(children[i]);
				}
			}

			private bool Matches(ProxyTestObject candidate)
			{
				foreach (Property property in anchor.GetProperties())
				{
					object actual;
					try
					{
						actual = property.GetPropertyName() == ".domain" ? (candidate.GetTestDomain() == null ? null : candidate.GetTestDomain().GetName()) : candidate.GetProperty(property.GetPropertyName());
					}
					catch (PropertyNotFoundException)
					{
						return false;
					}
					if (Convert.ToString(actual) != Convert.ToString(property.GetValue()))
						return false;
				}
				return true;
			}
		}

		/// <summary>
		/// Calls the method of this name on the object under test, through its proxy.
		/// </summary>
		public virtual object Invoke(string method)
		{
			return Invoke(method, null, null);
		}

		public virtual object Invoke(string method, string methodSignature, object[] args)
		{
			return InvokeProxy(method, methodSignature, args);
		}

		protected internal object InvokeProxy(string method)
		{
			return InvokeProxy(method, null, null);
		}

		/// <summary>
		/// Calls the proxy's method of this name (in any case), chosen among its
		/// overloads by the signature, or by the arguments when there is none. While the object
		/// or the subitem is not found (not shown yet, or a level of a path is being opened), or the
		/// failure asks for it (IAutomaticRetry), the call is made again, FIND_TRIES times in all.
		/// </summary>
		protected internal object InvokeProxy(string method, string methodSignature, object[] args)
		{
			for (int tries = 1; ; tries++)
			{
				try
				{
					return GetReference().InvokeProxy(method, methodSignature, args);
				}
				catch (RationalTestException e) when (tries < FIND_TRIES && (e is SubitemNotFoundException || e is ObjectNotFoundException || e is IAutomaticRetry))
				{
					Transaction.Sleep(FIND_RETRY_DELAY);
				}
			}
		}

		/// <summary>
		/// Compares the proxy's test data of the baseline's type with the baseline's expected data
		/// and logs the result.
		/// </summary>
		public virtual bool PerformTest(IFtVerificationPoint baseline)
		{
			ITestData actual = (ITestData)InvokeProxy("getTestData", "(L.String;)", new object[] { baseline.GetTestDataType() });
			ITestData expected = baseline.GetExpectedData();
			bool passed = expected.Equals(actual);
			TestLog.LogTestResult(baseline.GetName(), passed, "expected " + expected + ", actual " + actual);
			return passed;
		}

		/// <summary>
		/// Wraps a proxy in a test object of the class its GetTestObjectClassName() names, among
		/// the loaded assemblies (a plain TestObject when none is loaded).
		/// </summary>
		public static TestObject Create(ProxyTestObject proxy)
		{
			string className = proxy.GetTestObjectClassName();
			Type type = (Type)testObjectClasses[className];
			if (type == null)
			{
				foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
					foreach (Type candidate in Sys.FtReflection.GetLoadableTypes(assembly))
						if (candidate.Name == className && typeof(TestObject).IsAssignableFrom(candidate))
							type = candidate;
				testObjectClasses[className] = type;
			}
			return (TestObject)Activator.CreateInstance(type ?? typeof(TestObject), new object[] { new TestObjectReference(proxy) });
		}
	}
}
