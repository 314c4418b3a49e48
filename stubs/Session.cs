// Stand-in for the session server program's session object and its connection point for
// _IEchoLinkSessionEvents.
namespace Host
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using EchoLink;

    sealed class Session : ServerObject, IEchoLinkSession, IConnectionPointContainer
    {
        readonly HashSet<string> connected = new HashSet<string>();
        internal readonly ConnectionPoint Events;

        public Session()
        {
            Events = new ConnectionPoint(this);
        }

        public void Shutdown()
        {
            server.Called("Session.Shutdown");
            Events.Raise(sink => sink.Closing());
        }

        public void Connect(string sStation, bool bWait)
        {
            server.Called("Session.Connect", sStation, bWait);
            Join(sStation);
        }

        public void Disconnect(string sStation)
        {
            server.Called("Session.Disconnect", sStation);
            Leave(server.Find(sStation).Callsign);
        }

        public void DisconnectAll()
        {
            server.Called("Session.DisconnectAll");
            foreach (string sStation in connected.ToList())
                Leave(sStation);
        }

        public void Transmit(bool bTX)
        {
            server.Called("Session.Transmit", bTX);
            Events.Raise(sink => sink.TX(bTX));
        }

        public void PTTControl(bool bPTT)
        {
            server.Called("Session.PTTControl", bPTT);
            Events.Raise(sink => sink.PTT(bPTT));
        }

        public void SendID(elIDType eType, object vID) => server.Called("Session.SendID", eType, vID);

        public bool IsPeerConnected(string sStation)
        {
            server.Called("Session.IsPeerConnected", sStation);
            return connected.Contains(server.Find(sStation).Callsign);
        }

        public void EnableLink(bool bEnable)
        {
            server.Called("Session.EnableLink", bEnable);
            Events.Raise(sink => sink.LinkStatusChange(bEnable));
        }

        public void StartRecordingQSO(object vFilename) => server.Called("Session.StartRecordingQSO", vFilename);

        public void StopRecording() => server.Called("Session.StopRecording");

        public void PlayWAVFile(string sFilename, bool bSync) => server.Called("Session.PlayWAVFile", sFilename, bSync);

        public void StopPlayback() => server.Called("Session.StopPlayback");

        public void PausePlayback(bool bPause) => server.Called("Session.PausePlayback", bPause);

        public void Quit()
        {
            server.Called("Session.Quit");
            Events.Raise(sink => sink.Closing());
        }

        public void Reset() => server.Called("Session.Reset");

        public void SwitchProfile(string sNewProfile) => server.Called("Session.SwitchProfile", sNewProfile);

        public void RefreshStationList(bool bWait)
        {
            server.Called("Session.RefreshStationList", bWait);
            Events.Raise(sink => sink.StationListReceived());
        }

        public void SendDTMFString(string sDigits) => server.Called("Session.SendDTMFString", sDigits);

        public void SendToneBurst(short nFrequency, short nDuration) => server.Called("Session.SendToneBurst", nFrequency, nDuration);

        public void ControlRTS(bool bAssert) => server.Called("Session.ControlRTS", bAssert);

        public void ControlDTR(bool bAssert) => server.Called("Session.ControlDTR", bAssert);

        public void SendChatText(string sText) => server.Called("Session.SendChatText", sText);

        public void InterpretDTMFString(string sDigits) => server.Called("Session.InterpretDTMFString", sDigits);

        public void SayString(string sString) => server.Called("Session.SayString", sString);

        public void SayPhrase(int nPhrase) => server.Called("Session.SayPhrase", nPhrase);

        internal void ConnectRequest(string sCall)
        {
            object pDeny = false;
            Events.Raise(sink => sink.ConnectRequest(sCall, ref pDeny));
            if (!true.Equals(pDeny))
                Join(sCall);
        }

        void Join(string sStation)
        {
            Station station = server.Find(sStation);
            connected.Add(station.Callsign);
            Events.Raise(sink => sink.Connected(station.Callsign, station.Name, station.Address));
        }

        void Leave(string sStation)
        {
            if (connected.Remove(sStation))
                Events.Raise(sink => sink.Disconnected(sStation));
        }

        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            if (riid != typeof(_IEchoLinkSessionEvents).GUID)
                throw new COMException("No connection point for " + riid, CONNECT_E_NOCONNECTION);
            ppCP = Events;
        }

        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum) => throw new NotImplementedException();

        const int CONNECT_E_NOCONNECTION = unchecked((int)0x80040200);
    }

    /// <summary>
    /// Advise and Unadvise keep the sinks that Raise calls.
    /// </summary>
    sealed class ConnectionPoint : IConnectionPoint
    {
        readonly IConnectionPointContainer container;
        readonly Dictionary<int, _IEchoLinkSessionEvents> sinks = new Dictionary<int, _IEchoLinkSessionEvents>();
        int lastCookie;

        public ConnectionPoint(IConnectionPointContainer container)
        {
            this.container = container;
        }

        public void Advise(object pUnkSink, out int pdwCookie)
        {
            pdwCookie = ++lastCookie;
            // A COM connection point answers a sink that lacks the event interface with
            // CONNECT_E_CANNOTCONNECT; this stub's cast throws InvalidCastException instead.
            sinks.Add(pdwCookie, (_IEchoLinkSessionEvents)pUnkSink);
        }

        /// <summary>
        /// A COM connection point fails Unadvise with CONNECT_E_NOCONNECTION for a cookie that
        /// names no connection; this stub ignores such a cookie and returns normally.
        /// </summary>
        public void Unadvise(int dwCookie) => sinks.Remove(dwCookie);

        public void GetConnectionInterface(out Guid pIID) => pIID = typeof(_IEchoLinkSessionEvents).GUID;

        public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC) => ppCPC = container;

        public void EnumConnections(out IEnumConnections ppEnum) => throw new NotImplementedException();

        internal void Raise(Action<_IEchoLinkSessionEvents> raise)
        {
            foreach (_IEchoLinkSessionEvents sink in sinks.Values.ToList())
                raise(sink);
        }
    }
}
