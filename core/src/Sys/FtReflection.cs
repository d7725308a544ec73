using System;
using System.Collections;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace Rational.Test.Ft.Sys
{
	/// <summary>
	/// Reflection used by the framework to reach proxies by the names and signatures scripts send.
	/// </summary>
	public class FtReflection
	{
		/// <summary>
		/// Calls the public instance method of target named method (in any case: scripts write
		/// "click" for Click). A signature such as "(L.MouseMods;L.script.Subitem;)V" picks the overload by its
		/// parameter types; without one, the overload is picked by the arguments.
		/// </summary>
		public static object InvokeMethod(object target, string method, string methodSignature, object[] args)
		{
			args = args ?? new object[0];
			string[] parameterTypes = methodSignature == null ? null : ParseSignature(methodSignature);
			foreach (MethodInfo candidate in target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
			{
				if (string.Equals(candidate.Name, method, StringComparison.OrdinalIgnoreCase) && Fits(candidate.GetParameters(), parameterTypes, args))
				{
					try
					{
						return candidate.Invoke(target, args);
					}
					catch (TargetInvocationException e)
					{
						ExceptionDispatchInfo.Capture(e.InnerException).Throw();
					}
				}
			}
			throw new UnsupportedMethodException(target.GetType().Name, method + (methodSignature ?? ""));
		}

		/// <summary>
		/// The assembly's types that can load here (not those that stand on an assembly this
		/// machine lacks, such as WPF's).
		/// </summary>
		public static Type[] GetLoadableTypes(Assembly assembly)
		{
			Type[] types;
			try
			{
				types = assembly.GetTypes();
			}
			catch (ReflectionTypeLoadException e)
			{
				types = e.Types;
			}
			return Array.FindAll(types, Loads);
		}

		/// <summary>
		/// Whether the type sets up (Mono sets a type up, and finds what it lacks, only when it is
		/// first used).
		/// </summary>
		private static bool Loads(Type type)
		{
			try
			{
				return type != null && typeof(object).IsAssignableFrom(type);
			}
			catch (TypeLoadException)
			{
				return false;
			}
			catch (System.IO.IOException)
			{
				return false;
			}
		}

		/// <summary>
		/// Makes an object of the type with its constructor of that signature; what the constructor
		/// throws is thrown as it is.
		/// </summary>
		public static object InvokeConstructor(Type type, object[] args, Type[] signature)
		{
			ConstructorInfo constructor = type.GetConstructor(signature);
			if (constructor == null)
				throw new MissingMethodException(type.FullName, ".ctor");
			return InvokeConstructor(constructor, args);
		}

		/// <summary>
		/// The public constructor of the type whose parameters take arguments of those types (each
		/// parameter type the argument's type or one it derives from), or null.
		/// </summary>
		public static ConstructorInfo GetConstructor(Type type, Type[] signature)
		{
			foreach (ConstructorInfo constructor in type.GetConstructors())
			{
				ParameterInfo[] parameters = constructor.GetParameters();
				bool fits = parameters.Length == signature.Length;
				for (int i = 0; fits && i < parameters.Length; i++)
					fits = parameters[i].ParameterType.IsAssignableFrom(signature[i]);
				if (fits)
					return constructor;
			}
			return null;
		}

		public static object InvokeConstructor(ConstructorInfo constructor, object[] args)
		{
			try
			{
				return constructor.Invoke(args);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}

		/// <summary>
		/// The public methods of the type, as a script may call them.
		/// </summary>
		public static Value.MethodInfo[] GetMethods(Type type)
		{
			ArrayList methods = new ArrayList();
			foreach (MethodInfo method in type.GetMethods(BindingFlags.Public | BindingFlags.Instance))
				methods.Add(new Value.MethodInfo(method.Name));
			return (Value.MethodInfo[])methods.ToArray(typeof(Value.MethodInfo));
		}

		/// <summary>
		/// The name of the object's class without its namespace.
		/// </summary>
		public static string ComputeSimpleClassName(object obj)
		{
			return obj.GetType().Name;
		}

		/// <summary>
		/// The assembly-qualified name of the loaded type of that full name, or the name as it is.
		/// </summary>
		public static string GetQualifiedNameForType(string typeName)
		{
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type type = assembly.GetType(typeName);
				if (type != null)
					return type.AssemblyQualifiedName;
			}
			return typeName;
		}

		/// <summary>
		/// The type of an assembly-qualified name, or null.
		/// </summary>
		public static Type GetTypeForQualifiedName(string qualifiedName)
		{
			return Type.GetType(qualifiedName);
		}


		/// <summary>
		/// The parameter type names of a signature: "I", "Z", "J", "D" ... for primitives (a ";"
		/// after one, as in "(I;)", is passed over), the last part of "L...;" for classes, with "["
		/// before an array's element type.
		/// </summary>
		public static string[] ParseSignature(string methodSignature)
		{
			ArrayList types = new ArrayList();
			int end = methodSignature.IndexOf(')');
			string parameters = methodSignature.StartsWith("(") ? methodSignature.Substring(1, end - 1) : methodSignature;
			string array = "";
			for (int i = 0; i < parameters.Length; i++)
			{
				char c = parameters[i];
				if (c == ';')
					continue;
				if (c == '[')
				{
					array += "[";
					continue;
				}
				string type = c.ToString();
				if (c == 'L')
				{
					int semicolon = parameters.IndexOf(';', i);
					string className = parameters.Substring(i + 1, semicolon - i - 1);
					type = className.Substring(className.LastIndexOf('.') + 1);
					i = semicolon;
				}
				types.Add(array + type);
				array = "";
			}
			return (string[])types.ToArray(typeof(string));
		}

		private static bool Fits(ParameterInfo[] parameters, string[] parameterTypes, object[] args)
		{
			if (parameters.Length != args.Length || (parameterTypes != null && parameterTypes.Length != args.Length))
				return false;
			for (int i = 0; i < parameters.Length; i++)
			{
				Type type = parameters[i].ParameterType;
				if (parameterTypes != null ? !TypeNameFits(parameterTypes[i], type) : !ArgumentFits(args[i], type))
					return false;
			}
			return true;
		}

		private static bool TypeNameFits(string typeName, Type type)
		{
			if (typeName.StartsWith("["))
				return type.IsArray && TypeNameFits(typeName.Substring(1), type.GetElementType());
			switch (typeName)
			{
				case "I": return type == typeof(int);
				case "Z": return type == typeof(bool);
				case "J": return type == typeof(long);
				case "D": return type == typeof(double);
				case "F": return type == typeof(float);
				case "S": return type == typeof(short);
				case "B": return type == typeof(byte);
				case "C": return type == typeof(char);
				case "MouseMods": return type.Name == "MouseModifiers";
				default: return type.Name == typeName;
			}
		}

		private static bool ArgumentFits(object arg, Type type)
		{
			return arg == null ? !type.IsValueType : type.IsInstanceOfType(arg);
		}
	}
}
