/*
 * Wraps a COM list object so .NET code can enumerate its items and add new ones. ICallsignList
 * declares the dual interface, CallsignListClass is the creatable COM class behind it, and
 * CallsignList joins the two so that `new CallsignList()` activates the COM class through the
 * CoClass attribute. Every call is forwarded by the runtime to the COM object; no managed logic
 * runs here.
 */
namespace EchoLink
{
    using System;
    using System.Collections;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// For a dual interface, declaration order sets the vtable slots, so members must not be
    /// reordered or inserted between existing ones.
    /// </summary>
    [ComImport, Guid("9FA5F009-0F2B-4270-96DC-1FFB01B95FBA"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface ICallsignList : IEnumerable
    {
        /// <summary>
        /// DispId -4 is the standard enumerator slot; the custom marshaler turns the returned
        /// IEnumVARIANT into an IEnumerator so that foreach works.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")] [DispId(-4)]
        IEnumerator GetEnumerator();
        /// <summary>
        /// The item travels as a VARIANT, so any boxed value reaches the COM object, and the object
        /// decides which types it accepts.
        /// </summary>
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Append([MarshalAs(UnmanagedType.Struct)] object sItem);
    }

    [Guid("00522E26-EC81-44C6-A221-F60223DB9E4B"), ClassInterface(ClassInterfaceType.None), ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class CallsignListClass : ICallsignList, CallsignList, IEnumerable
    {
        [DispId(-4), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public virtual extern IEnumerator GetEnumerator();
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Append([MarshalAs(UnmanagedType.Struct)] object sItem);
    }

    [ComImport, Guid("9FA5F009-0F2B-4270-96DC-1FFB01B95FBA"), CoClass(typeof(CallsignListClass))]
    public interface CallsignList : ICallsignList
    {
    }
}
