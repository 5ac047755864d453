/*
 * Fills the fields of a type by metadata token. BindDelegates resolves the type, resolves a method
 * from each public field's token and stores a delegate bound to that method in the field.
 */
namespace RuntimeSupport
{
    using System;
    using System.Reflection;

    internal class DelegateBinder
    {
        // Methods
        static DelegateBinder()
        {
            ManifestModule = typeof(DelegateBinder).Assembly.ManifestModule;
        }

        internal static void BindDelegates(int typemdt)
        {
            // 0x2000000 is the TypeDef table prefix, so typemdt is a row number in that table.
            Type type = ManifestModule.ResolveType(0x2000000 + typemdt);
            foreach (FieldInfo info in type.GetFields())
            {
                MethodInfo method = (MethodInfo) ManifestModule.ResolveMethod(info.MetadataToken + 0x6000000);
                info.SetValue(null, Delegate.CreateDelegate(type, method));
            }
        }

        // Fields
        internal static Module ManifestModule;

        // Nested Types
        internal delegate void ObjectAction(object o);
    }
}
