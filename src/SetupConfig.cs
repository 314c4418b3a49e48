/*
 * Exposes a COM configuration object with a single call, Apply. SetupConfig lets `new
 * SetupConfig()` create SetupConfigClass through its CoClass attribute, and Apply forwards to the
 * server.
 */
namespace EchoLink
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), Guid("ACD8531B-B0CE-4F14-9405-6AB8AC5C9EFA")]
    public interface ISetupConfig
    {
        /// <summary>
        /// Apply is the only member, yet its DispId of 6 must still match the server's. The bSave
        /// flag is passed through unchanged.
        /// </summary>
        [DispId(6), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Apply([In] bool bSave);
    }

    [TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None), Guid("FDC565D6-F9EC-4679-AD62-B77B216AF011"), ComImport]
    public class SetupConfigClass : ISetupConfig, SetupConfig
    {
        [DispId(6), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Apply([In] bool bSave);
    }

    [ComImport, Guid("ACD8531B-B0CE-4F14-9405-6AB8AC5C9EFA"), CoClass(typeof(SetupConfigClass))]
    public interface SetupConfig : ISetupConfig
    {
    }
}
