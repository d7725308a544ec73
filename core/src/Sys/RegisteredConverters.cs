using System;
using System.Collections;
using Rational.Test.Ft.Value;

namespace Rational.Test.Ft.Sys
{
	/// <summary>
	/// The property converters of the loaded assemblies (the classes implementing
	/// IConvertPropertyClass), by the class of the values they convert; an assembly loaded after a
	/// look-up adds its converters at the next one.
	/// </summary>
	public class RegisteredConverters
	{
		private static Hashtable converters = new Hashtable();
		private static Hashtable targets = new Hashtable();
		private static Hashtable scanned = new Hashtable();

		/// <summary>
		/// Whether a converter takes values of this class, which are then not shown as plain text.
		/// </summary>
		public static bool IsRegisteredClassName(Type type)
		{
			return GetConverters().Contains(type.FullName);
		}

		/// <summary>
		/// Whether values of this class are plain values a test can compare: numbers, text,
		/// enumerations, the classes a converter takes and those a converter gives (the look-up of
		/// the first has looked the loaded assemblies over).
		/// </summary>
		public static bool IsValueClass(Type type)
		{
			return type.IsPrimitive || type.IsEnum || type == typeof(string) || IsRegisteredClassName(type) || targets.Contains(type.FullName);
		}

		/// <summary>
		/// The converter of values of this class, or null.
		/// </summary>
		public static IConvertPropertyClass ForPropertyClass(Type type)
		{
			return (IConvertPropertyClass)GetConverters()[type.FullName];
		}

		private static Hashtable GetConverters()
		{
			lock (typeof(RegisteredConverters))
			{
				foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
				{
					if (scanned.Contains(assembly))
						continue;
					scanned[assembly] = true;
					foreach (Type type in FtReflection.GetLoadableTypes(assembly))
						if (typeof(IConvertPropertyClass).IsAssignableFrom(type) && type.IsClass && !type.IsAbstract)
						{
							IConvertPropertyClass converter = (IConvertPropertyClass)Activator.CreateInstance(type);
							converters[converter.GetSourceClassName()] = converter;
							targets[converter.GetTargetClassName()] = converter;
						}
				}
				return converters;
			}
		}
	}
}
