/*
 * Declares the COM interop surface of the sysop configuration object. A dual interface carries the
 * one Apply method, and a creatable class implements it. A coclass interface with the same GUID
 * makes new SysopConfig() create SysopConfigClass.
 */
namespace EchoLink
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), Guid("899B1686-3FBD-4605-B7FC-2CF679F0E7E5")]
    public interface ISysopConfig
    {
        /// <summary>
        /// bSave crosses as a VARIANT_BOOL, and a failing HRESULT from Apply is thrown as a
        /// COMException, not returned.
        /// </summary>
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Apply([In] bool bSave);
    }

    [Guid("945BE8DD-6289-491D-8C48-80AE67A45E6D"), TypeLibType(TypeLibTypeFlags.FCanCreate), ComImport, ClassInterface(ClassInterfaceType.None)]
    public class SysopConfigClass : ISysopConfig, SysopConfig
    {
        /// <summary>
        /// Apply is extern, so the runtime forwards each call through COM to the object that the
        /// class factory registered for this class GUID supplies.
        /// </summary>
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Apply([In] bool bSave);
    }

    [ComImport, Guid("899B1686-3FBD-4605-B7FC-2CF679F0E7E5"), CoClass(typeof(SysopConfigClass))]
    public interface SysopConfig : ISysopConfig
    {
    }
}
