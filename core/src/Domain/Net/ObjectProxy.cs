using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using Rational.Test.Ft.Util;

namespace Rational.Test.Ft.Domain.Net
{
	/// <summary>
	/// The proxy of a .NET object: it knows its domain and the channel its calls run on (public,
	/// as proxies reach them through other proxies).
	/// </summary>
	public class ObjectProxy : ProxyTestObject
	{
		public NetTestDomainImplementation domain;
		public IChannel channel;

		protected static FtDebug debug = new FtDebug("ObjectProxy");

		public ObjectProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject) : base(theTestObject)
		{
			this.domain = domain;
			this.channel = channel;
		}

		public override IChannel GetChannel()
		{
			return channel;
		}

		/// <summary>
		/// A property that the proxy's properties don't hold is the object's public property of
		/// that name (null when it has none); proxy calls run on the object's channel.
		/// </summary>
		public override object GetProperty(string propertyName)
		{
			Hashtable properties = GetProperties();
			MethodInfo getter = properties.Contains(propertyName) ? null : GetObjectProperty(propertyName)?.GetGetMethod();
			return getter == null ? properties[propertyName] : getter.Invoke(theTestObject, null);
		}

		/// <summary>
		/// Sets the object's public writable property of that name, to the value converted from its
		/// text where it is not of the property's type.
		/// </summary>
		public override void SetProperty(string propertyName, object propertyValue)
		{
			PropertyInfo property = GetObjectProperty(propertyName);
			if (property == null || property.GetSetMethod() == null)
				base.SetProperty(propertyName, propertyValue);
			else if (propertyValue == null || property.PropertyType.IsInstanceOfType(propertyValue))
				property.SetValue(theTestObject, propertyValue, null);
			else
				property.SetValue(theTestObject, TypeDescriptor.GetConverter(property.PropertyType).ConvertFromInvariantString(Convert.ToString(propertyValue, CultureInfo.InvariantCulture)), null);
		}

		/// <summary>
		/// The object's public property of that name (the one of its own class where the class
		/// hides an inherited one), or null.
		/// </summary>
		private PropertyInfo GetObjectProperty(string propertyName)
		{
			PropertyInfo property = null;
			for (Type type = theTestObject.GetType(); property == null && type != null; type = type.BaseType)
				property = type.GetProperty(propertyName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
			return property;
		}
	}
}
