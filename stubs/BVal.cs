// Stand-in for the members of Apache BVal that orgapachebval's privileged actions call:
// the reflective lookups behind them, done with .NET reflection.
using System;
using System.Reflection;

namespace org.apache.bval.jsr
{
	public class BeanDescriptorImpl
	{
		/// <summary>The method that the class declares under that name with those parameter types, or null.</summary>
		public static MethodInfo getDeclaredMethod(java.lang.Class type, string name, java.lang.Class[] parameterTypes)
		{
			return type.Type.GetMethod(name, BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static,
				null, Array.ConvertAll(parameterTypes, c => c.Type), null);
		}
	}

	public class ApacheValidatorFactory
	{
		/// <summary>The class's constructor with those parameter types, or null.</summary>
		public static ConstructorInfo getDeclaredConstructor(java.lang.Class type, java.lang.Class[] parameterTypes)
		{
			return type.Type.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance,
				null, Array.ConvertAll(parameterTypes, c => c.Type), null);
		}
	}
}

namespace org.apache.bval.util
{
	public class PropertyAccess
	{
		/// <summary>The class's loader: here the assembly that defines its type.</summary>
		public static Assembly getClassLoader(java.lang.Class type)
		{
			return type.Type.Assembly;
		}
	}

	public class BValVersion
	{
		/// <summary>The system property of that name, here the environment variable, or null.</summary>
		public static string getSystemProperty(string name)
		{
			return Environment.GetEnvironmentVariable(name);
		}
	}
}
