/*
 * Wraps a method lookup and a constructor lookup as java.security.PrivilegedAction objects, so
 * each search can run inside a privileged block such as AccessController.doPrivileged, which calls
 * run. Each constructor only stores its arguments, and run later hands them unchanged to a static
 * lookup helper and returns that helper's result. Nothing is checked or cached here, so null or
 * empty inputs reach the helper exactly as given.
 */
using System;
namespace org.apache.bval.jsr
{
	/// <summary>
	/// The signature attribute types this action as producing a java.lang.reflect.Method, so
	/// callers can cast the Object returned by run to Method.
	/// </summary>
	[global::IKVM.Attributes.SignatureAttribute("Ljava/security/PrivilegedAction<Ljava/lang/reflect/Method;>;")]
	[global::IKVM.Attributes.SourceFileAttribute(null)]
	[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Synthetic)]
	internal sealed class PrivilegedMethodLookup : global::java.lang.Object, global::java.security.PrivilegedAction
	{
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private global::java.lang.Class declaringClass;
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private string methodName;
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private global::java.lang.Class[] parameterTypes;
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal PrivilegedMethodLookup(global::java.lang.Class type, string name, global::java.lang.Class[] types)
		{
			declaringClass = type;
			methodName = name;
			parameterTypes = types;
		}
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public global::System.Object run()
		{
			// The lookup is delegated to BeanDescriptorImpl.getDeclaredMethod with exactly the three
			// values captured at construction.
			return global::org.apache.bval.jsr.BeanDescriptorImpl.getDeclaredMethod(this.declaringClass, this.methodName, this.parameterTypes);
		}
	}
	/// <summary>
	/// Typed as a PrivilegedAction of java.lang.reflect.Constructor, so the Object from run can be
	/// cast to Constructor.
	/// </summary>
	[global::IKVM.Attributes.SignatureAttribute("Ljava/security/PrivilegedAction<Ljava/lang/reflect/Constructor;>;")]
	[global::IKVM.Attributes.SourceFileAttribute(null)]
	[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Synthetic)]
	internal sealed class PrivilegedConstructorLookup : global::java.lang.Object, global::java.security.PrivilegedAction
	{
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private global::java.lang.Class declaringClass;
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private global::java.lang.Class[] parameterTypes;
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal PrivilegedConstructorLookup(global::java.lang.Class type, global::java.lang.Class[] types)
		{
			declaringClass = type;
			parameterTypes = types;
		}
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public global::System.Object run()
		{
			// Delegates to ApacheValidatorFactory.getDeclaredConstructor with the captured class and
			// parameter types; no method name is needed for a constructor.
			return global::org.apache.bval.jsr.ApacheValidatorFactory.getDeclaredConstructor(this.declaringClass, this.parameterTypes);
		}
	}
}
