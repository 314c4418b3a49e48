/*
 * Exposes a COM list that can only be enumerated. ICommandList declares the enumerator,
 * CommandListClass is the COM class, and CommandList lets `new CommandList()` create that class
 * through its CoClass attribute. Nothing can be added, indexed or counted through these types.
 */
namespace EchoLink
{
    using System;
    using System.Collections;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Guid("230A7382-3389-46E1-B78D-0500F8434786"), ComImport, TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface ICommandList : IEnumerable
    {
        /// <summary>
        /// The marshaler wraps the server's IEnumVARIANT, so each item arrives as an object and
        /// must be cast by the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")] [DispId(-4)]
        IEnumerator GetEnumerator();
    }

    [ClassInterface(ClassInterfaceType.None), Guid("B2490DED-5BA0-46A9-8E8D-3C9B98E54877"), TypeLibType(TypeLibTypeFlags.FCanCreate), ComImport]
    public class CommandListClass : ICommandList, CommandList, IEnumerable
    {
        /// <summary>
        /// This member is extern, so a call on the class lands in the COM object and never in
        /// managed code.
        /// </summary>
        [DispId(-4), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public virtual extern IEnumerator GetEnumerator();
    }

    [ComImport, Guid("230A7382-3389-46E1-B78D-0500F8434786"), CoClass(typeof(CommandListClass))]
    public interface CommandList : ICommandList
    {
    }
}
