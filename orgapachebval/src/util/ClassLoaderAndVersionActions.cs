/*
 * Two privileged actions each store one constructor argument and, when run, pass it to a static
 * lookup: one gets a class's loader, the other a system property by key. The Signature attributes
 * declare ClassLoader and String results, while run returns them as object.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace org.apache.bval.util
{
	[Signature("Ljava/security/PrivilegedAction<Ljava/lang/ClassLoader;>;")]
	[SourceFile(null)]
	[Modifiers(Modifiers.Final | Modifiers.Super | Modifiers.Synthetic)]
	internal sealed class ClassLoaderAction : java.lang.Object, java.security.PrivilegedAction
	{
        /// <summary>
        /// Set once in the constructor and read on every run, so repeated runs query the same
        /// class.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private java.lang.Class type;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ClassLoaderAction(java.lang.Class type)
		{
			this.type = type;
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object run()
        {
            // The result is returned unchanged from PropertyAccess.getClassLoader, so a null from it
            // passes through.
            return PropertyAccess.getClassLoader(type);
        }
	}

	[Signature("Ljava/security/PrivilegedAction<Ljava/lang/String;>;")]
	[SourceFile(null)]
	[Modifiers(Modifiers.Final | Modifiers.Super | Modifiers.Synthetic)]
	internal sealed class VersionLookupAction : java.lang.Object, java.security.PrivilegedAction
	{
        /// <summary>
        /// Property key passed unchanged to BValVersion.getSystemProperty on each run call.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private string key;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal VersionLookupAction(string key)
		{
			this.key = key;
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object run()
        {
            return BValVersion.getSystemProperty(key);
        }
	}
}
