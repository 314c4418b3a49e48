/*
 * Exposes a hidden COM object with only Start and Stop. UIViewEventSink lets `new
 * UIViewEventSink()` create UIViewEventSinkClass through CoClass, and both calls forward to the
 * server. FHidden only hides the types from type-library browsers; .NET code can still use them.
 */
namespace EchoLink
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), Guid("7F072F97-1C7D-4303-B52C-02B1BD460832")]
    public interface IUIViewEventSink
    {
        /// <summary>
        /// Start takes the first vtable slot after the seven IUnknown and IDispatch slots, and Stop
        /// takes the next one. Swapping their order would call the wrong server method.
        /// </summary>
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Start();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(2)]
        void Stop();
    }

    [Guid("B86BB956-004D-48F9-8F24-DBEF5DBB834C"), TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FCanCreate), ComImport, ClassInterface(ClassInterfaceType.None)]
    public class UIViewEventSinkClass : IUIViewEventSink, UIViewEventSink
    {
        /// <summary>
        /// The class members mirror the interface, so calling through either the class or the
        /// interface reaches the same COM methods.
        /// </summary>
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Start();
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Stop();
    }

    [ComImport, Guid("7F072F97-1C7D-4303-B52C-02B1BD460832"), CoClass(typeof(UIViewEventSinkClass))]
    public interface UIViewEventSink : IUIViewEventSink
    {
    }
}
