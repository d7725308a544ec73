using System.Collections;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Vp;

namespace Rational.Test.Ft.Domain
{
	/// <summary>
	/// Application-side companion of one object under test: it answers the script's calls,
	/// its recognition properties and its test data.
	/// </summary>
	public class ProxyTestObject
	{
		protected object theTestObject;

		public ProxyTestObject(object theTestObject)
		{
			this.theTestObject = theTestObject;
		}

		public virtual IChannel GetChannel()
		{
			return TestContext.GetBaseChannel();
		}

		/// <summary>
		/// Runs the script's call of a proxy method: the public method of that name, its first
		/// letter's case folded, whose parameters fit the signature or else the arguments.
		/// </summary>
		public virtual object InvokeMethod(string method, string methodSignature, object[] args)
		{
			return FtReflection.InvokeMethod(this, method, methodSignature, args);
		}

		public virtual string GetTestObjectClassName()
		{
			return "TestObject";
		}

		public virtual ProxyTestObject[] GetChildren()
		{
			return new ProxyTestObject[0];
		}

		public virtual Hashtable GetRecognitionProperties()
		{
			Hashtable properties = new Hashtable();
			properties[".class"] = theTestObject.GetType().FullName;
			return properties;
		}

		public virtual int GetRecognitionPropertyWeight(string propertyName)
		{
			return 100;
		}

		public virtual ITestData GetTestData(string testDataType)
		{
			return null;
		}
	}
}
