using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace org.apache.bval.util
{
	/// <summary>
	/// Wraps a Class so its loader lookup can be handed to a privileged-action runner; the
	/// Signature attribute fixes the Java generic type so run() is seen as returning ClassLoader.
	/// </summary>
	[Signature("Ljava/security/PrivilegedAction<Ljava/lang/ClassLoader;>;")]
	[SourceFile(null)]
	[Modifiers(Modifiers.Final | Modifiers.Super | Modifiers.Synthetic)]
	internal sealed class ClassLoaderAction : java.lang.Object, java.security.PrivilegedAction
	{
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private java.lang.Class AType;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ClassLoaderAction(java.lang.Class obj0)
		{
			AType = obj0;
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object run()
        {
            // The result is returned unchanged from PropertyAccess.uhe, so a null from it passes
            // through.
            return PropertyAccess.uhe(AType);
        }
	}

	/// <summary>
	/// Same pattern as ClassLoaderAction, typed to return a String.
	/// </summary>
	[Signature("Ljava/security/PrivilegedAction<Ljava/lang/String;>;")]
	[SourceFile(null)]
	[Modifiers(Modifiers.Final | Modifiers.Super | Modifiers.Synthetic)]
	internal sealed class VersionLookupAction : java.lang.Object, java.security.PrivilegedAction
	{
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private string AString;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal VersionLookupAction(string obj0)
		{
			AString = obj0;
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object run()
        {
            // The key is stored once and never changed, so repeated run() calls look up the same
            // key.
            return BValVersion.ugb(AString);
        }
	}
}
