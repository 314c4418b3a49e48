/*
 * Exposes a COM session object and delivers its notifications as .NET events; its methods cover
 * connecting, transmitting, audio playback and recording, tones, DTMF and chat. IEchoLinkSession
 * lists the callable methods. EchoLinkSessionClass is the creatable COM class that implements them
 * along with the event interface. EchoLinkSession joins both, so `new EchoLinkSession()` activates
 * the class through CoClass. Methods forward straight to the COM server, events are wired to the
 * server when a handler is added, and no state is kept on the managed side.
 */
namespace EchoLink
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Declaration order fixes the vtable slots, and every DispId must match the server's type
    /// library. Gaps in the ids, such as 10 followed by 0x10 (16), are harmless because late-bound
    /// dispatch goes by id, not by position.
    /// </summary>
    [ComImport, Guid("7733112C-4577-4432-9DB0-A9398184EAF6"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IEchoLinkSession
    {
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Shutdown();
        /// <summary>
        /// Strings are marshaled as BSTRs, so a managed null arrives at the server as a null BSTR
        /// rather than being rejected on the .NET side.
        /// </summary>
        [DispId(6), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Connect([In, MarshalAs(UnmanagedType.BStr)] string sStation, [In] bool bWait);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(7)]
        void Disconnect([In, MarshalAs(UnmanagedType.BStr)] string sStation);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(8)]
        void DisconnectAll();
        [DispId(9), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Transmit([In] bool bTX);
        [DispId(10), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void PTTControl([In] bool bPTT);
        /// <summary>
        /// Because vID is an Optional VARIANT, C# callers may leave it out. The runtime then passes
        /// a missing-argument VARIANT instead of a null reference.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x10)]
        void SendID([In] elIDType eType, [In, Optional, MarshalAs(UnmanagedType.Struct)] object vID);
        /// <summary>
        /// This is the only method on the interface that returns a value; the server computes the
        /// result from sStation.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x12)]
        bool IsPeerConnected([In, MarshalAs(UnmanagedType.BStr)] string sStation);
        [DispId(0x15), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void EnableLink([In] bool bEnable);
        /// <summary>
        /// Leaving out vFilename sends a missing-argument VARIANT, which the server can tell apart
        /// from a null reference.
        /// </summary>
        [DispId(0x16), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void StartRecordingQSO([In, Optional, MarshalAs(UnmanagedType.Struct)] object vFilename);
        [DispId(0x17), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void StopRecording();
        /// <summary>
        /// The file name is passed through unchanged as a BSTR, so the server resolves any relative
        /// path, not the .NET process.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x18)]
        void PlayWAVFile([In, MarshalAs(UnmanagedType.BStr)] string sFilename, [In] bool bSync);
        [DispId(0x19), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void StopPlayback();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x1a)]
        void PausePlayback([In] bool bPause);
        [DispId(0x1b), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Quit();
        [DispId(0x1c), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Reset();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x1d)]
        void SwitchProfile([In, MarshalAs(UnmanagedType.BStr)] string sNewProfile);
        [DispId(0x20), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void RefreshStationList([In] bool bWait);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x21)]
        void SendDTMFString([In, MarshalAs(UnmanagedType.BStr)] string sDigits);
        /// <summary>
        /// Both arguments are 16-bit shorts, so the largest value that fits is 32767. For example,
        /// 40000 needs an explicit cast, and an unchecked cast turns it into 40000 - 65536 =
        /// -25536.
        /// </summary>
        [DispId(0x22), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SendToneBurst([In] short nFrequency, [In] short nDuration);
        [DispId(0x24), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void ControlRTS([In] bool bAssert);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x25)]
        void ControlDTR([In] bool bAssert);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x26)]
        void SendChatText([In, MarshalAs(UnmanagedType.BStr)] string sText);
        /// <summary>
        /// DispId 40 is written in decimal here and equals 0x28. It still must match the server's
        /// id, like the hex ids around it.
        /// </summary>
        [DispId(40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void InterpretDTMFString([In, MarshalAs(UnmanagedType.BStr)] string sDigits);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x2a)]
        void SayString([In, MarshalAs(UnmanagedType.BStr)] string sString);
        /// <summary>
        /// The phrase number is passed to the server as a 32-bit int with no checking on the
        /// managed side.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x2b)]
        void SayPhrase([In] int nPhrase);
    }

    /// <summary>
    /// ComSourceInterfaces names the event source interface in a list that is null-separated and
    /// ends with a double null. The runtime uses it to connect the extern events below to the
    /// server's connection point.
    /// </summary>
    [ComSourceInterfaces("EchoLink._IEchoLinkSessionEvents\x0000\x0000"), Guid("D1FB3C9A-BB2D-446A-A74A-E771F134ED56"), TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None), ComImport]
    public class EchoLinkSessionClass : IEchoLinkSession, EchoLinkSession, _IEchoLinkSessionEvents_Event
    {
        /// <summary>
        /// Each class member is extern and InternalCall, so calling it on the class reaches the
        /// same COM method as calling it through IEchoLinkSession.
        /// </summary>
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Shutdown();
        [DispId(6), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Connect([In, MarshalAs(UnmanagedType.BStr)] string sStation, [In] bool bWait);
        [DispId(7), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Disconnect([In, MarshalAs(UnmanagedType.BStr)] string sStation);
        [DispId(8), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void DisconnectAll();
        [DispId(9), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Transmit([In] bool bTX);
        [DispId(10), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void PTTControl([In] bool bPTT);
        [DispId(0x10), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SendID([In] elIDType eType, [In, Optional, MarshalAs(UnmanagedType.Struct)] object vID);
        [DispId(0x12), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool IsPeerConnected([In, MarshalAs(UnmanagedType.BStr)] string sStation);
        [DispId(0x15), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void EnableLink([In] bool bEnable);
        [DispId(0x16), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void StartRecordingQSO([In, Optional, MarshalAs(UnmanagedType.Struct)] object vFilename);
        [DispId(0x17), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void StopRecording();
        [DispId(0x18), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void PlayWAVFile([In, MarshalAs(UnmanagedType.BStr)] string sFilename, [In] bool bSync);
        [DispId(0x19), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void StopPlayback();
        [DispId(0x1a), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void PausePlayback([In] bool bPause);
        [DispId(0x1b), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Quit();
        [DispId(0x1c), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Reset();
        [DispId(0x1d), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SwitchProfile([In, MarshalAs(UnmanagedType.BStr)] string sNewProfile);
        [DispId(0x20), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void RefreshStationList([In] bool bWait);
        [DispId(0x21), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SendDTMFString([In, MarshalAs(UnmanagedType.BStr)] string sDigits);
        [DispId(0x22), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SendToneBurst([In] short nFrequency, [In] short nDuration);
        [DispId(0x24), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ControlRTS([In] bool bAssert);
        [DispId(0x25), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ControlDTR([In] bool bAssert);
        [DispId(0x26), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SendChatText([In, MarshalAs(UnmanagedType.BStr)] string sText);
        [DispId(40), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void InterpretDTMFString([In, MarshalAs(UnmanagedType.BStr)] string sDigits);
        [DispId(0x2a), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SayString([In, MarshalAs(UnmanagedType.BStr)] string sString);
        [DispId(0x2b), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SayPhrase([In] int nPhrase);
        /// <summary>
        /// Adding a handler makes the runtime subscribe to the server's connection point, and
        /// removing it unsubscribes. A handler left attached keeps that subscription alive.
        /// </summary>
        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event _IEchoLinkSessionEvents_ClosingEventHandler Closing;
        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event _IEchoLinkSessionEvents_DTMFStringEventHandler DTMFString;
        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event _IEchoLinkSessionEvents_CarrierDetectEventHandler CarrierDetect;
        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event _IEchoLinkSessionEvents_RXEventHandler RX;
        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event _IEchoLinkSessionEvents_TXEventHandler TX;
        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event _IEchoLinkSessionEvents_PTTEventHandler PTT;
        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event _IEchoLinkSessionEvents_ConnectedEventHandler Connected;
        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event _IEchoLinkSessionEvents_DisconnectedEventHandler Disconnected;
        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event _IEchoLinkSessionEvents_StationListReceivedEventHandler StationListReceived;
        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event _IEchoLinkSessionEvents_ChatTextReceivedEventHandler ChatTextReceived;
        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event _IEchoLinkSessionEvents_StationTextReceivedEventHandler StationTextReceived;
        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event _IEchoLinkSessionEvents_AlarmEventHandler Alarm;
        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event _IEchoLinkSessionEvents_LinkStatusChangeEventHandler LinkStatusChange;
        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event _IEchoLinkSessionEvents_SerialStatusEventHandler SerialStatus;
        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event _IEchoLinkSessionEvents_DTMFDigitEventHandler DTMFDigit;
        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event _IEchoLinkSessionEvents_DTMFStringCDEventHandler DTMFStringCD;
        /// <summary>
        /// These events are implemented by the runtime, not by a managed field, so there is no
        /// backing delegate to inspect or invoke from .NET; only the server raises them.
        /// </summary>
        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event _IEchoLinkSessionEvents_ConnectRequestEventHandler ConnectRequest;
    }

    /// <summary>
    /// Because this interface combines the method interface with the event interface, one variable
    /// of this type can both call methods and subscribe to events without a cast.
    /// </summary>
    [ComImport, Guid("7733112C-4577-4432-9DB0-A9398184EAF6"), CoClass(typeof(EchoLinkSessionClass))]
    public interface EchoLinkSession : IEchoLinkSession, _IEchoLinkSessionEvents_Event
    {
    }
}
