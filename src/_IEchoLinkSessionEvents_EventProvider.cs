/*
 * Turns each += and -= on the session's seventeen COM events into one Advise or Unadvise on the
 * session's connection point. The connection point is fetched from the container on the first add
 * and kept from then on, beside a list of sink helpers with one helper per added handler. Each
 * helper has only its own event's delegate field set, so Remove finds a handler by reading that
 * same field and comparing delegates. The private Add and Remove hold all the logic, and the event
 * accessors only choose which helper field to write or read.
 */
namespace EchoLink {
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices.ComTypes;
    
    
/// <summary>
/// Event provider for the session's connection point: the runtime creates it with the session
/// object and routes each add and remove of a handler here. Each handler gets a sink helper of its
/// own, advised on the connection point; removing the handler unadvises that helper.
/// </summary>
internal sealed class _IEchoLinkSessionEvents_EventProvider : _IEchoLinkSessionEvents_Event {
        
        /// <summary>
        /// Set once in the constructor and used only on the first add, to look up the connection
        /// point.
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer;

        /// <summary>
        /// Null until the first handler is added; then the connection point for
        /// _IEchoLinkSessionEvents and the helpers advised on it.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Helpers are kept in the order their handlers were added. Adding the same delegate twice
        /// advises two helpers, and one removal unadvises only the first of them.
        /// </summary>
        private List<_IEchoLinkSessionEvents_SinkHelper> m_aEventSinkHelpers;

        public _IEchoLinkSessionEvents_EventProvider(object pointContainer) {
            // The cast runs here, so an object that is not a connection point container fails with
            // InvalidCastException at construction rather than at the first add.
            this.m_ConnectionPointContainer = ((IConnectionPointContainer)(pointContainer));
        }

        private void Add(Action<_IEchoLinkSessionEvents_SinkHelper> setDelegate) {
            if ((this.m_ConnectionPoint == null)) {
                // The event interface's GUID is the IID asked for. The lookup runs only while
                // m_ConnectionPoint is null, so one connection point serves every later add.
                Guid iid = typeof(_IEchoLinkSessionEvents).GUID;
                this.m_ConnectionPointContainer.FindConnectionPoint(ref iid, out this.m_ConnectionPoint);
                // The list is created in the same step as the connection point, so Remove can take
                // a non-null list to mean that a connection point exists.
                this.m_aEventSinkHelpers = new List<_IEchoLinkSessionEvents_SinkHelper>();
            }
            _IEchoLinkSessionEvents_SinkHelper helper = new _IEchoLinkSessionEvents_SinkHelper();
            // The cookie goes straight into the helper's field, and Remove later hands it back to
            // Unadvise. If Advise throws, the handler is neither stored nor listed.
            this.m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
            setDelegate(helper);
            this.m_aEventSinkHelpers.Add(helper);
        }

        /// <summary>
        /// Only the helper whose field holds an equal delegate is unadvised; a handler that was
        /// never added changes nothing.
        /// </summary>
        private void Remove(Delegate handler, Func<_IEchoLinkSessionEvents_SinkHelper, Delegate> getDelegate) {
            // A null list means no handler was ever added, and returning here keeps the still-null
            // m_ConnectionPoint from being used.
            if ((this.m_aEventSinkHelpers == null)) {
                return;
            }
            // Helpers added for other events leave this field null, hence the null check before
            // Equals. Delegate equality needs the same target and method, so a caller must remove
            // the same delegate it added, and FindIndex takes only the first match.
            int index = this.m_aEventSinkHelpers.FindIndex(helper => ((getDelegate(helper) != null) && getDelegate(helper).Equals(handler)));
            if ((index >= 0)) {
                // Unadvise runs before RemoveAt, so if it throws, the helper stays listed with its
                // cookie.
                this.m_ConnectionPoint.Unadvise(this.m_aEventSinkHelpers[index].m_dwCookie);
                this.m_aEventSinkHelpers.RemoveAt(index);
            }
        }

        public event _IEchoLinkSessionEvents_ClosingEventHandler Closing {
            // Every accessor below follows this pattern: add writes the handler into its event's
            // own helper field, and remove reads back that same field, so both lambdas must name
            // the same field.
            add { this.Add(helper => helper.m_ClosingDelegate = value); }
            remove { this.Remove(value, helper => helper.m_ClosingDelegate); }
        }

        public event _IEchoLinkSessionEvents_DTMFStringEventHandler DTMFString {
            add { this.Add(helper => helper.m_DTMFStringDelegate = value); }
            remove { this.Remove(value, helper => helper.m_DTMFStringDelegate); }
        }

        public event _IEchoLinkSessionEvents_CarrierDetectEventHandler CarrierDetect {
            add { this.Add(helper => helper.m_CarrierDetectDelegate = value); }
            remove { this.Remove(value, helper => helper.m_CarrierDetectDelegate); }
        }

        public event _IEchoLinkSessionEvents_RXEventHandler RX {
            add { this.Add(helper => helper.m_RXDelegate = value); }
            remove { this.Remove(value, helper => helper.m_RXDelegate); }
        }

        public event _IEchoLinkSessionEvents_TXEventHandler TX {
            add { this.Add(helper => helper.m_TXDelegate = value); }
            remove { this.Remove(value, helper => helper.m_TXDelegate); }
        }

        public event _IEchoLinkSessionEvents_PTTEventHandler PTT {
            add { this.Add(helper => helper.m_PTTDelegate = value); }
            remove { this.Remove(value, helper => helper.m_PTTDelegate); }
        }

        public event _IEchoLinkSessionEvents_ConnectedEventHandler Connected {
            add { this.Add(helper => helper.m_ConnectedDelegate = value); }
            remove { this.Remove(value, helper => helper.m_ConnectedDelegate); }
        }

        public event _IEchoLinkSessionEvents_DisconnectedEventHandler Disconnected {
            add { this.Add(helper => helper.m_DisconnectedDelegate = value); }
            remove { this.Remove(value, helper => helper.m_DisconnectedDelegate); }
        }

        public event _IEchoLinkSessionEvents_StationListReceivedEventHandler StationListReceived {
            add { this.Add(helper => helper.m_StationListReceivedDelegate = value); }
            remove { this.Remove(value, helper => helper.m_StationListReceivedDelegate); }
        }

        public event _IEchoLinkSessionEvents_ChatTextReceivedEventHandler ChatTextReceived {
            add { this.Add(helper => helper.m_ChatTextReceivedDelegate = value); }
            remove { this.Remove(value, helper => helper.m_ChatTextReceivedDelegate); }
        }

        public event _IEchoLinkSessionEvents_StationTextReceivedEventHandler StationTextReceived {
            add { this.Add(helper => helper.m_StationTextReceivedDelegate = value); }
            remove { this.Remove(value, helper => helper.m_StationTextReceivedDelegate); }
        }

        public event _IEchoLinkSessionEvents_AlarmEventHandler Alarm {
            add { this.Add(helper => helper.m_AlarmDelegate = value); }
            remove { this.Remove(value, helper => helper.m_AlarmDelegate); }
        }

        public event _IEchoLinkSessionEvents_LinkStatusChangeEventHandler LinkStatusChange {
            add { this.Add(helper => helper.m_LinkStatusChangeDelegate = value); }
            remove { this.Remove(value, helper => helper.m_LinkStatusChangeDelegate); }
        }

        public event _IEchoLinkSessionEvents_SerialStatusEventHandler SerialStatus {
            add { this.Add(helper => helper.m_SerialStatusDelegate = value); }
            remove { this.Remove(value, helper => helper.m_SerialStatusDelegate); }
        }

        public event _IEchoLinkSessionEvents_DTMFDigitEventHandler DTMFDigit {
            add { this.Add(helper => helper.m_DTMFDigitDelegate = value); }
            remove { this.Remove(value, helper => helper.m_DTMFDigitDelegate); }
        }

        public event _IEchoLinkSessionEvents_DTMFStringCDEventHandler DTMFStringCD {
            add { this.Add(helper => helper.m_DTMFStringCDDelegate = value); }
            remove { this.Remove(value, helper => helper.m_DTMFStringCDDelegate); }
        }

        public event _IEchoLinkSessionEvents_ConnectRequestEventHandler ConnectRequest {
            add { this.Add(helper => helper.m_ConnectRequestDelegate = value); }
            remove { this.Remove(value, helper => helper.m_ConnectRequestDelegate); }
        }
    }
}
