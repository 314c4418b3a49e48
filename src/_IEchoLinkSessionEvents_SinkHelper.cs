/*
 * Receives the callbacks declared by _IEchoLinkSessionEvents and passes each one on to a handler
 * held in a public delegate field, with one field per event. Each callback method checks its own
 * field and, when that field is set, invokes it with the same arguments; when it is null, the
 * event is dropped with no effect. Handlers are attached by assigning the fields after
 * construction. The internal constructor limits creation to this assembly. For the three events
 * with a ref argument, the value the handler assigns is what flows back to the caller.
 */
namespace EchoLink {
    using System;
    using System.Runtime.InteropServices;
    
    
/// <summary>
/// FHidden marks the type as hidden in a type library, and ClassInterfaceType.None stops COM from
/// generating a class interface, so COM clients reach this object only through the event interface
/// it implements.
/// </summary>
[System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
[System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
public sealed class _IEchoLinkSessionEvents_SinkHelper : _IEchoLinkSessionEvents {
        
        /// <summary>
        /// Each m_...Delegate field starts null and stays null until code outside this class
        /// assigns it; while it is null, the matching callback does nothing.
        /// </summary>
        public _IEchoLinkSessionEvents_ClosingEventHandler m_ClosingDelegate;

        public _IEchoLinkSessionEvents_DTMFStringEventHandler m_DTMFStringDelegate;

        public _IEchoLinkSessionEvents_CarrierDetectEventHandler m_CarrierDetectDelegate;

        public _IEchoLinkSessionEvents_RXEventHandler m_RXDelegate;

        public _IEchoLinkSessionEvents_TXEventHandler m_TXDelegate;

        public _IEchoLinkSessionEvents_PTTEventHandler m_PTTDelegate;

        public _IEchoLinkSessionEvents_ConnectedEventHandler m_ConnectedDelegate;

        public _IEchoLinkSessionEvents_DisconnectedEventHandler m_DisconnectedDelegate;

        public _IEchoLinkSessionEvents_StationListReceivedEventHandler m_StationListReceivedDelegate;

        public _IEchoLinkSessionEvents_ChatTextReceivedEventHandler m_ChatTextReceivedDelegate;

        public _IEchoLinkSessionEvents_StationTextReceivedEventHandler m_StationTextReceivedDelegate;

        public _IEchoLinkSessionEvents_AlarmEventHandler m_AlarmDelegate;

        public _IEchoLinkSessionEvents_LinkStatusChangeEventHandler m_LinkStatusChangeDelegate;

        public _IEchoLinkSessionEvents_SerialStatusEventHandler m_SerialStatusDelegate;

        public _IEchoLinkSessionEvents_DTMFDigitEventHandler m_DTMFDigitDelegate;

        public _IEchoLinkSessionEvents_DTMFStringCDEventHandler m_DTMFStringCDDelegate;

        public _IEchoLinkSessionEvents_ConnectRequestEventHandler m_ConnectRequestDelegate;

        /// <summary>
        /// Starts at 0, and no member of this class reads or changes it afterwards.
        /// </summary>
        public int m_dwCookie;

        public void Closing() {
            if ((this.m_ClosingDelegate != null)) {
                this.m_ClosingDelegate();
            }
        }

        public void DTMFString(string sDigits) {
            if ((this.m_DTMFStringDelegate != null)) {
                this.m_DTMFStringDelegate(sDigits);
            }
        }

        /// <summary>
        /// CarrierDetect, RX, TX, PTT and LinkStatusChange each pass a single bool straight
        /// through, so the handler receives exactly the value the caller sent, with no mapping and
        /// no state kept here.
        /// </summary>
        public void CarrierDetect(bool CD) {
            if ((this.m_CarrierDetectDelegate != null)) {
                this.m_CarrierDetectDelegate(CD);
            }
        }

        public void RX(bool RX) {
            if ((this.m_RXDelegate != null)) {
                this.m_RXDelegate(RX);
            }
        }

        public void TX(bool TX) {
            if ((this.m_TXDelegate != null)) {
                this.m_TXDelegate(TX);
            }
        }

        public void PTT(bool PTT) {
            if ((this.m_PTTDelegate != null)) {
                this.m_PTTDelegate(PTT);
            }
        }

        public void Connected(string Remote_Callsign, string Remote_Name, string sAddr) {
            if ((this.m_ConnectedDelegate != null)) {
                this.m_ConnectedDelegate(Remote_Callsign, Remote_Name, sAddr);
            }
        }

        public void Disconnected(string Remote_Callsign) {
            if ((this.m_DisconnectedDelegate != null)) {
                this.m_DisconnectedDelegate(Remote_Callsign);
            }
        }

        public void StationListReceived() {
            if ((this.m_StationListReceivedDelegate != null)) {
                this.m_StationListReceivedDelegate();
            }
        }

        public void ChatTextReceived(string Text) {
            if ((this.m_ChatTextReceivedDelegate != null)) {
                this.m_ChatTextReceivedDelegate(Text);
            }
        }

        public void StationTextReceived(string Text) {
            if ((this.m_StationTextReceivedDelegate != null)) {
                this.m_StationTextReceivedDelegate(Text);
            }
        }

        /// <summary>
        /// nStatus arrives as a short and is forwarded unchanged; this class does not interpret it,
        /// so any meaning of its values belongs to the handler.
        /// </summary>
        public void Alarm(string Remote_Callsign, short nStatus) {
            if ((this.m_AlarmDelegate != null)) {
                this.m_AlarmDelegate(Remote_Callsign, nStatus);
            }
        }

        public void LinkStatusChange(bool Link_OK) {
            if ((this.m_LinkStatusChangeDelegate != null)) {
                this.m_LinkStatusChangeDelegate(Link_OK);
            }
        }

        /// <summary>
        /// Both ints are handed on as they are, with no range check here, so a handler must accept
        /// any value of nEvent and nStatus.
        /// </summary>
        public void SerialStatus(int nEvent, int nStatus) {
            if ((this.m_SerialStatusDelegate != null)) {
                this.m_SerialStatusDelegate(nEvent, nStatus);
            }
        }

        /// <summary>
        /// pIgnore is passed by reference from the caller but handed to the delegate as out, so
        /// a handler must assign it; when no delegate is registered the caller's value is returned
        /// unchanged.
        /// </summary>
        public void DTMFDigit(string dtmf, ref System.Object pIgnore) {
            if ((this.m_DTMFDigitDelegate != null)) {
                // If the field holds a combined delegate, every handler runs in order, and pIgnore
                // ends with the value assigned by the last one.
                this.m_DTMFDigitDelegate(dtmf, out pIgnore);
            }
        }

        /// <summary>
        /// Uses the same ref-to-out pattern as DTMFDigit: without a handler, pIgnore goes back to
        /// the caller untouched; with one, the value the handler assigns replaces it.
        /// </summary>
        public void DTMFStringCD(string sDigits, ref System.Object pIgnore) {
            if ((this.m_DTMFStringCDDelegate != null)) {
                this.m_DTMFStringCDDelegate(sDigits, out pIgnore);
            }
        }

        /// <summary>
        /// pDeny follows the same pattern as pIgnore: only a registered handler can change
        /// the value the component receives back for the connection request.
        /// </summary>
        public void ConnectRequest(string Callsign, ref System.Object pDeny) {
            if ((this.m_ConnectRequestDelegate != null)) {
                // Because pDeny is passed as out, the handler cannot read the caller's incoming
                // value and must write a fresh one before it returns.
                this.m_ConnectRequestDelegate(Callsign, out pDeny);
            }
        }

        /// <summary>
        /// Sets the cookie to 0 and every delegate field to null, so each callback is ignored until
        /// its field is assigned.
        /// </summary>
        internal _IEchoLinkSessionEvents_SinkHelper() {
            this.m_dwCookie = 0;
            this.m_ClosingDelegate = null;
            this.m_DTMFStringDelegate = null;
            this.m_CarrierDetectDelegate = null;
            this.m_RXDelegate = null;
            this.m_TXDelegate = null;
            this.m_PTTDelegate = null;
            this.m_ConnectedDelegate = null;
            this.m_DisconnectedDelegate = null;
            this.m_StationListReceivedDelegate = null;
            this.m_ChatTextReceivedDelegate = null;
            this.m_StationTextReceivedDelegate = null;
            this.m_AlarmDelegate = null;
            this.m_LinkStatusChangeDelegate = null;
            this.m_SerialStatusDelegate = null;
            this.m_DTMFDigitDelegate = null;
            this.m_DTMFStringCDDelegate = null;
            this.m_ConnectRequestDelegate = null;
        }
    }
}
