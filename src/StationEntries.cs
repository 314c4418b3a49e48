/*
 * Describes a read-only COM collection of station records. IStationEntries can be enumerated,
 * indexed and counted, and each item is an IStationEntry that exposes four strings and a number.
 * Neither interface has a CoClass attribute, so neither can be instantiated with new; instances
 * have to come from a COM object that returns them.
 */
namespace EchoLink
{
    using System;
    using System.Collections;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), Guid("9A59C54E-FFF2-4493-B4FC-03DC6B4D4A31")]
    public interface IStationEntries : IEnumerable
    {
        /// <summary>
        /// foreach uses this enumerator; each item arrives as an object and needs a cast to
        /// IStationEntry before its fields can be read.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")] [DispId(-4)]
        IEnumerator GetEnumerator();

        /// <summary>
        /// DispId 0 makes the indexer the default member for late-bound callers. The server decides
        /// the index base and what happens out of range, so loop bounds should come from Count.
        /// </summary>
        [DispId(0)]
        IStationEntry this[int n] { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0)] get; }

        [DispId(1)]
        int Count { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1)] get; }
    }

    /// <summary>
    /// DefaultMember together with DispId 0 on Callsign means that a late-bound caller reading an
    /// entry as a plain value gets its callsign.
    /// </summary>
    [ComImport, DefaultMember("Callsign"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), Guid("7C20AA9A-E3D2-4350-8BA3-8E5153014073")]
    public interface IStationEntry
    {
        [DispId(0)]
        string Callsign { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(1)]
        string Status { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(2)]
        string Location { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(2)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        /// <summary>
        /// NodeNumber is a 32-bit int, while every other field is a BSTR string.
        /// </summary>
        [DispId(3)]
        int NodeNumber { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(3)] get; }
        /// <summary>
        /// LocalTime comes back as a string, not a DateTime, so any parsing is left to the caller.
        /// </summary>
        [DispId(4)]
        string LocalTime { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(4)] [return: MarshalAs(UnmanagedType.BStr)] get; }
    }
}
