/*
 * Declares managed COM interop for an EchoLink session's event source: option enums, a
 * dispatch-only source interface whose methods are identified by DispId, one delegate type per
 * event, and an event-style interface for managed subscribers. A client attaches handlers to
 * _IEchoLinkSessionEvents_Event. When the COM object raises a DispId, the call is routed to the
 * handler for the same-named event. BSTR arguments arrive as strings and VARIANT arguments as
 * objects.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EchoLink
{
	/// <summary>
	/// ComVisible(false) leaves these delegates out of COM type export, so they are seen only by
	/// managed handlers.
	/// </summary>
	[ComVisible(false)]
	public delegate void _IEchoLinkSessionEvents_AlarmEventHandler([MarshalAs(UnmanagedType.BStr)] string sStation, short nStatus);

	[ComVisible(false)]
	public delegate void _IEchoLinkSessionEvents_CarrierDetectEventHandler(bool bCD);

	[ComVisible(false)]
	public delegate void _IEchoLinkSessionEvents_ChatTextReceivedEventHandler([MarshalAs(UnmanagedType.BStr)] string sText);

	[ComVisible(false)]
	public delegate void _IEchoLinkSessionEvents_ClosingEventHandler();

	/// <summary>
	/// pDeny is an out parameter, so every handler must assign it before returning. That value
	/// flows back to the session through the by-reference VARIANT of ConnectRequest.
	/// </summary>
	[ComVisible(false)]
	public delegate void _IEchoLinkSessionEvents_ConnectRequestEventHandler([MarshalAs(UnmanagedType.BStr)] string sCall, [MarshalAs(UnmanagedType.Struct)] out object pDeny);

	[ComVisible(false)]
	public delegate void _IEchoLinkSessionEvents_ConnectedEventHandler([MarshalAs(UnmanagedType.BStr)] string sCall, [MarshalAs(UnmanagedType.BStr)] string sName, [MarshalAs(UnmanagedType.BStr)] string sAddr);

	/// <summary>
	/// As with pDeny, the handler must assign pIgnore, and the value is returned to the session
	/// through DTMFDigit's by-reference VARIANT.
	/// </summary>
	[ComVisible(false)]
	public delegate void _IEchoLinkSessionEvents_DTMFDigitEventHandler([MarshalAs(UnmanagedType.BStr)] string sDigit, [MarshalAs(UnmanagedType.Struct)] out object pIgnore);

	[ComVisible(false)]
	public delegate void _IEchoLinkSessionEvents_DTMFStringCDEventHandler([MarshalAs(UnmanagedType.BStr)] string sDigits, [MarshalAs(UnmanagedType.Struct)] out object pIgnore);

	[ComVisible(false)]
	public delegate void _IEchoLinkSessionEvents_DTMFStringEventHandler([MarshalAs(UnmanagedType.BStr)] string sDigits);

	[ComVisible(false)]
	public delegate void _IEchoLinkSessionEvents_DisconnectedEventHandler([MarshalAs(UnmanagedType.BStr)] string sCall);

	[ComVisible(false)]
	public delegate void _IEchoLinkSessionEvents_LinkStatusChangeEventHandler(bool bEnabled);

	[ComVisible(false)]
	public delegate void _IEchoLinkSessionEvents_PTTEventHandler(bool bPTT);

	[ComVisible(false)]
	public delegate void _IEchoLinkSessionEvents_RXEventHandler(bool bRX);

	/// <summary>
	/// Both values arrive as raw 32-bit integers; nothing here gives them meaning.
	/// </summary>
	[ComVisible(false)]
	public delegate void _IEchoLinkSessionEvents_SerialStatusEventHandler(int nEvent, int nStatus);

	[ComVisible(false)]
	public delegate void _IEchoLinkSessionEvents_StationListReceivedEventHandler();

	[ComVisible(false)]
	public delegate void _IEchoLinkSessionEvents_StationTextReceivedEventHandler([MarshalAs(UnmanagedType.BStr)] string sText);

	[ComVisible(false)]
	public delegate void _IEchoLinkSessionEvents_TXEventHandler(bool bTX);

	/// <summary>
	/// Members take implicit values from zero in declaration order, from cdManual 0 to cdDSR 4.
	/// Inserting or reordering members therefore changes the number exchanged with the COM side.
	/// </summary>
	[Guid("1786B176-5600-4010-89DF-AC83F0C19525")]
	public enum elCarrierDetect
	{
		cdManual,
		cdVOX,
		cdCD,
		cdCTS,
		cdDSR
	}

	/// <summary>
	/// Implicit numbering gives dtmfExternal 0, dtmfInternal 1 and dtmfDisabled 2.
	/// </summary>
	[Guid("C2F86C63-D9BC-4D39-95AF-EF1F781EF1FE")]
	public enum elDTMFSource
	{
		dtmfExternal,
		dtmfInternal,
		dtmfDisabled
	}

	[Guid("DAA521E0-AFD4-4245-8A62-0200F4F2156D")]
	public enum elIDType
	{
		/// <summary>
		/// Pinning idDefault to -1 makes the following members continue from zero, so idMorse is 0,
		/// idSpoken 1 and idWave 2.
		/// </summary>
		idDefault = -1,
		idMorse,
		idSpoken,
		idWave
	}

	/// <summary>
	/// opModeSingleUser is 0 and opModeSysop is 1; the default value of this enum type is therefore
	/// opModeSingleUser.
	/// </summary>
	[Guid("CB2AFEFE-99CB-402C-A4BD-95BD9E4D98B2")]
	public enum elOperatingMode
	{
		opModeSingleUser,
		opModeSysop
	}

	[Guid("48FF8EE9-14F8-4A0A-8EC2-7E3C3B5F2BFD")]
	public enum elRecordingMode
	{
		recNone,
		recCallsign,
		recQSO
	}

	[Guid("37ACEE49-7BDC-45A4-9F63-F094A8F76276")]
	public enum elTXControl
	{
		txVOX,
		txASCII,
		txRTS,
		txDSR
	}

	[Guid("889AE9F3-D94F-4DDA-88BB-27811A79BEA9")]
	public enum elToneBurstMode
	{
		tbNone,
		tbOnConnect,
		tbOnTX
	}

	/// <summary>
	/// As an IDispatch interface, calls are matched by the DispId numbers below rather than by
	/// method order. Each DispId must equal the one in the COM type library, or that event never
	/// reaches its handler.
	/// </summary>
	[ComImport]
	[Guid("6F55F7AF-8DA6-400F-96EB-C371F0311611")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[TypeLibType(TypeLibTypeFlags.FDispatchable)]
	public interface _IEchoLinkSessionEvents
	{
		/// <summary>
		/// InternalCall marks these as runtime-implemented, which is why the declarations have no
		/// bodies.
		/// </summary>
		[DispId(1)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Closing();

		[DispId(2)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void DTMFString([MarshalAs(UnmanagedType.BStr)] string sDigits);

		[DispId(3)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void CarrierDetect(bool bCD);

		[DispId(4)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void RX(bool bRX);

		[DispId(5)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void TX(bool bTX);

		[DispId(6)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void PTT(bool bPTT);

		[DispId(7)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Connected([MarshalAs(UnmanagedType.BStr)] string sCall, [MarshalAs(UnmanagedType.BStr)] string sName, [MarshalAs(UnmanagedType.BStr)] string sAddr);

		[DispId(8)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Disconnected([MarshalAs(UnmanagedType.BStr)] string sCall);

		[DispId(9)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void StationListReceived();

		[DispId(10)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void ChatTextReceived([MarshalAs(UnmanagedType.BStr)] string sText);

		[DispId(11)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void StationTextReceived([MarshalAs(UnmanagedType.BStr)] string sText);

		/// <summary>
		/// nStatus is a 16-bit short, unlike the int status passed by SerialStatus.
		/// </summary>
		[DispId(12)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Alarm([MarshalAs(UnmanagedType.BStr)] string sStation, short nStatus);

		[DispId(13)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void LinkStatusChange(bool bEnabled);

		[DispId(14)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void SerialStatus(int nEvent, int nStatus);

		/// <summary>
		/// ref object marshaled as Struct is a VARIANT passed by reference. A value written into it
		/// during the event is visible to the caller when the call returns.
		/// </summary>
		[DispId(15)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void DTMFDigit([MarshalAs(UnmanagedType.BStr)] string sDigit, [MarshalAs(UnmanagedType.Struct)] ref object pIgnore);

		[DispId(16)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void DTMFStringCD([MarshalAs(UnmanagedType.BStr)] string sDigits, [MarshalAs(UnmanagedType.Struct)] ref object pIgnore);

		/// <summary>
		/// pDeny uses the same by-reference VARIANT pattern as pIgnore.
		/// </summary>
		[DispId(17)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void ConnectRequest([MarshalAs(UnmanagedType.BStr)] string sCall, [MarshalAs(UnmanagedType.Struct)] ref object pDeny);
	}

	/// <summary>
	/// ComEventInterface pairs this interface with the source interface and the provider type. The
	/// runtime uses that provider to implement adding and removing handlers against the COM
	/// object's connection point. Each event shares its name with a dispatch method so the two can
	/// be matched.
	/// </summary>
	[ComEventInterface(typeof(_IEchoLinkSessionEvents), typeof(_IEchoLinkSessionEvents_EventProvider))]
	[ComVisible(false)]
	public interface _IEchoLinkSessionEvents_Event
	{
		event _IEchoLinkSessionEvents_ClosingEventHandler Closing;
		event _IEchoLinkSessionEvents_DTMFStringEventHandler DTMFString;
		event _IEchoLinkSessionEvents_CarrierDetectEventHandler CarrierDetect;
		event _IEchoLinkSessionEvents_RXEventHandler RX;
		event _IEchoLinkSessionEvents_TXEventHandler TX;
		event _IEchoLinkSessionEvents_PTTEventHandler PTT;
		event _IEchoLinkSessionEvents_ConnectedEventHandler Connected;
		event _IEchoLinkSessionEvents_DisconnectedEventHandler Disconnected;
		event _IEchoLinkSessionEvents_StationListReceivedEventHandler StationListReceived;
		event _IEchoLinkSessionEvents_ChatTextReceivedEventHandler ChatTextReceived;
		event _IEchoLinkSessionEvents_StationTextReceivedEventHandler StationTextReceived;
		event _IEchoLinkSessionEvents_AlarmEventHandler Alarm;
		event _IEchoLinkSessionEvents_LinkStatusChangeEventHandler LinkStatusChange;
		event _IEchoLinkSessionEvents_SerialStatusEventHandler SerialStatus;
		/// <summary>
		/// The by-reference arguments of DTMFDigit, DTMFStringCD and ConnectRequest appear as out
		/// parameters in their delegates.
		/// </summary>
		event _IEchoLinkSessionEvents_DTMFDigitEventHandler DTMFDigit;
		event _IEchoLinkSessionEvents_DTMFStringCDEventHandler DTMFStringCD;
		event _IEchoLinkSessionEvents_ConnectRequestEventHandler ConnectRequest;
	}
}
