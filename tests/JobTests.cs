namespace Tests
{
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using EchoLink;
    using Host;
    using Xunit;

    /// <summary>
    /// Each job of the library as a caller does it: new ...() creates the object through COM in the
    /// stand-in server, whose log shows what reached it.
    /// </summary>
    public class JobTests
    {
        /// <summary>
        /// Three stations are given to the constructor as callsign, status, location, node number,
        /// local time, name and address, and the last two are what a Connected event carries. The
        /// two trailing strings come back, in order, from CommandList.
        /// </summary>
        readonly Server server = new Server(new[]
        {
            new Station("W1AW", "On", "Newington, CT", 1001, "12:00", "Club Station", "192.0.2.1"),
            new Station("K1ABC", "Busy", "Boston, MA", 1002, "13:00", "Home Station", "192.0.2.2"),
            new Station("N0CALL", "On", "Denver, CO", 1003, "11:00", "Mountain Link", "192.0.2.3"),
        }, "*99", "73#");
        readonly EchoLinkSession session;
        readonly _IEchoLinkSessionEvents_Event events;
        readonly List<string> raised = new List<string>();

        public JobTests()
        {
            // Start comes before the session is created, because creating the session goes through
            // COM to this server.
            server.Start();
            session = new EchoLinkSession();
            events = Server.Events(session);
        }

        [Fact]
        public void ConnectCheckAndDisconnect()
        {
            // Connect joins the station and raises Connected with its callsign, name and address.
            // Disconnect and DisconnectAll raise Disconnected only for stations that are still
            // joined.
            events.Connected += (sCall, sName, sAddr) => raised.Add("Connected " + sCall + ", " + sName + ", " + sAddr);
            events.Disconnected += sCall => raised.Add("Disconnected " + sCall);
            session.Connect("W1AW", true);
            session.Connect("K1ABC", false);
            Assert.True(session.IsPeerConnected("W1AW"));
            Assert.True(session.IsPeerConnected("K1ABC"));
            Assert.False(session.IsPeerConnected("N0CALL"));
            session.Disconnect("W1AW");
            Assert.False(session.IsPeerConnected("W1AW"));
            // W1AW has already left, so DisconnectAll reports only K1ABC, which gives the four
            // entries below in that order.
            session.DisconnectAll();
            Assert.False(session.IsPeerConnected("K1ABC"));
            Assert.Equal(new[] { "Connected W1AW, Club Station, 192.0.2.1", "Connected K1ABC, Home Station, 192.0.2.2", "Disconnected W1AW", "Disconnected K1ABC" }, raised);
            // An empty station name fails on the server, and the failure reaches the caller as a
            // COMException with the code checked next.
            var error = Assert.Throws<COMException>(() => session.Connect("", true));
            Assert.Equal(unchecked((int)0x80004005), error.ErrorCode);
        }

        [Fact]
        public void TransmitterAndSerialLines()
        {
            events.TX += bTX => raised.Add("TX " + bTX);
            events.PTT += bPTT => raised.Add("PTT " + bPTT);
            session.Transmit(true);
            session.PTTControl(false);
            // RTS and DTR raise no event, so raised holds only the TX and PTT entries while the
            // log holds all four calls.
            session.ControlRTS(true);
            session.ControlDTR(false);
            Assert.Equal(new[] { "TX True", "PTT False" }, raised);
            Assert.Equal(new[] { "Session.Transmit(True)", "Session.PTTControl(False)", "Session.ControlRTS(True)", "Session.ControlDTR(False)" }, server.Log);
        }

        [Fact]
        public void IdentifyAndAnnounce()
        {
            session.SendID(elIDType.idMorse, "W1AW/R");
            // The omitted optional argument reaches the server as System.Reflection.Missing, which
            // the log prints by its type name.
            session.SendID(elIDType.idDefault);
            session.SayString("Link up");
            session.SayPhrase(7);
            // Arguments are passed on unchecked, so the negative duration shows in the log as -2.
            session.SendToneBurst(1750, -2);
            session.SendDTMFString("123#");
            session.InterpretDTMFString("*99");
            Assert.Equal(new[]
            {
                "Session.SendID(idMorse, W1AW/R)", "Session.SendID(idDefault, System.Reflection.Missing)", "Session.SayString(Link up)",
                "Session.SayPhrase(7)", "Session.SendToneBurst(1750, -2)", "Session.SendDTMFString(123#)", "Session.InterpretDTMFString(*99)",
            }, server.Log);
        }

        [Fact]
        public void RecordAndPlay()
        {
            session.StartRecordingQSO("qso.wav");
            // As with SendID, calling StartRecordingQSO with no file name passes
            // System.Reflection.Missing.
            session.StartRecordingQSO();
            session.StopRecording();
            session.PlayWAVFile("id.wav", true);
            session.PausePlayback(true);
            session.StopPlayback();
            Assert.Equal(new[]
            {
                "Session.StartRecordingQSO(qso.wav)", "Session.StartRecordingQSO(System.Reflection.Missing)", "Session.StopRecording()",
                "Session.PlayWAVFile(id.wav, True)", "Session.PausePlayback(True)", "Session.StopPlayback()",
            }, server.Log);
        }

        [Fact]
        public void RunTheLink()
        {
            events.LinkStatusChange += bEnabled => raised.Add("LinkStatusChange " + bEnabled);
            events.StationListReceived += () => raised.Add("StationListReceived");
            events.Closing += () => raised.Add("Closing");
            // Only EnableLink, RefreshStationList, Quit and Shutdown raise events. Quit and
            // Shutdown each raise Closing, hence the two Closing entries.
            session.EnableLink(true);
            session.RefreshStationList(true);
            session.SwitchProfile("Repeater");
            session.Reset();
            session.SendChatText("QRV");
            session.Quit();
            session.Shutdown();
            Assert.Equal(new[] { "LinkStatusChange True", "StationListReceived", "Closing", "Closing" }, raised);
            Assert.Equal(new[]
            {
                "Session.EnableLink(True)", "Session.RefreshStationList(True)", "Session.SwitchProfile(Repeater)", "Session.Reset()",
                "Session.SendChatText(QRV)", "Session.Quit()", "Session.Shutdown()",
            }, server.Log);
        }

        [Fact]
        public void EventsReachTheirHandlers()
        {
            _IEchoLinkSessionEvents_ChatTextReceivedEventHandler chat = sText => raised.Add("ChatTextReceived " + sText);
            // Removing a handler before any was added must change nothing and throw nothing. The
            // same chat delegate is added later and removed at the end.
            events.ChatTextReceived -= chat;
            events.Closing += () => raised.Add("Closing");
            events.DTMFString += sDigits => raised.Add("DTMFString " + sDigits);
            events.CarrierDetect += bCD => raised.Add("CarrierDetect " + bCD);
            events.RX += bRX => raised.Add("RX " + bRX);
            events.TX += bTX => raised.Add("TX " + bTX);
            events.PTT += bPTT => raised.Add("PTT " + bPTT);
            events.Connected += (sCall, sName, sAddr) => raised.Add("Connected " + sCall + ", " + sName + ", " + sAddr);
            events.Disconnected += sCall => raised.Add("Disconnected " + sCall);
            events.StationListReceived += () => raised.Add("StationListReceived");
            events.ChatTextReceived += chat;
            events.StationTextReceived += sText => raised.Add("StationTextReceived " + sText);
            events.Alarm += (sStation, nStatus) => raised.Add("Alarm " + sStation + " " + nStatus);
            events.LinkStatusChange += bEnabled => raised.Add("LinkStatusChange " + bEnabled);
            events.SerialStatus += (nEvent, nStatus) => raised.Add("SerialStatus " + nEvent + " " + nStatus);
            // The handlers for DTMFDigit, DTMFStringCD and ConnectRequest write nothing to raised.
            // They only set their out value, which the server sees through its ref argument.
            _IEchoLinkSessionEvents_DTMFDigitEventHandler digit = (string sDigit, out object pIgnore) => pIgnore = sDigit == "#";
            events.DTMFDigit += digit;
            events.DTMFStringCD += (string sDigits, out object pIgnore) => pIgnore = sDigits.Length;
            events.ConnectRequest += (string sCall, out object pDeny) => pDeny = sCall == "K1ABC";

            // digitIgnored starts false and should become true, because the digit is #.
            // digitsIgnored starts null and should become 4, the length of 1234.
            object digitIgnored = false, digitsIgnored = null;
            server.Raise(sink => sink.Closing());
            server.Raise(sink => sink.DTMFString("42"));
            server.Raise(sink => sink.CarrierDetect(true));
            server.Raise(sink => sink.RX(false));
            server.Raise(sink => sink.TX(true));
            server.Raise(sink => sink.PTT(false));
            server.Raise(sink => sink.Connected("N0CALL", "Mountain Link", "192.0.2.3"));
            server.Raise(sink => sink.Disconnected("N0CALL"));
            server.Raise(sink => sink.StationListReceived());
            server.Raise(sink => sink.ChatTextReceived("hello"));
            server.Raise(sink => sink.StationTextReceived("QRZ"));
            server.Raise(sink => sink.Alarm("W1AW", -1));
            server.Raise(sink => sink.LinkStatusChange(false));
            server.Raise(sink => sink.SerialStatus(2, 65536));
            server.Raise(sink => sink.DTMFDigit("#", ref digitIgnored));
            server.Raise(sink => sink.DTMFStringCD("1234", ref digitsIgnored));
            // The handler leaves pDeny false for W1AW, so W1AW joins and raises the last Connected
            // entry. It sets pDeny true for K1ABC, which is then not joined and raises nothing.
            server.ConnectRequest("W1AW");
            server.ConnectRequest("K1ABC");
            Assert.Equal(new[]
            {
                "Closing", "DTMFString 42", "CarrierDetect True", "RX False", "TX True", "PTT False", "Connected N0CALL, Mountain Link, 192.0.2.3",
                "Disconnected N0CALL", "StationListReceived", "ChatTextReceived hello", "StationTextReceived QRZ", "Alarm W1AW -1",
                "LinkStatusChange False", "SerialStatus 2 65536", "Connected W1AW, Club Station, 192.0.2.1",
            }, raised);
            Assert.Equal(true, digitIgnored);
            Assert.Equal(4, digitsIgnored);
            Assert.True(session.IsPeerConnected("W1AW"));
            Assert.False(session.IsPeerConnected("K1ABC"));

            // A removed handler gets nothing more, removing it again or before it was added changes
            // nothing, the others still get theirs, and with no handler the server's value comes
            // back unchanged.
            raised.Clear();
            events.ChatTextReceived -= chat;
            events.DTMFDigit -= digit;
            // The second removal finds no helper holding digit and changes nothing.
            events.DTMFDigit -= digit;
            object unchanged = "kept";
            server.Raise(sink => sink.ChatTextReceived("gone"));
            server.Raise(sink => sink.StationTextReceived("still here"));
            // No DTMFDigit handler is left, so nothing sets the ref value and it stays "kept".
            server.Raise(sink => sink.DTMFDigit("5", ref unchanged));
            Assert.Equal(new[] { "StationTextReceived still here" }, raised);
            Assert.Equal("kept", unchanged);
        }

        [Fact]
        public void CallsignList()
        {
            CallsignList callsigns = new CallsignList();
            callsigns.Append("W1AW");
            callsigns.Append("K1ABC");
            var items = new List<object>();
            // The list enumerates its items in the order they were appended.
            foreach (object item in callsigns)
                items.Add(item);
            Assert.Equal(new object[] { "W1AW", "K1ABC" }, items);
        }

        [Fact]
        public void CommandList()
        {
            var commands = new List<object>();
            // The command list comes back as the two strings given to the Server constructor, in
            // that order.
            foreach (object command in new CommandList())
                commands.Add(command);
            Assert.Equal(new object[] { "*99", "73#" }, commands);
        }

        [Fact]
        public void StationEntries()
        {
            IStationEntries entries = server.StationEntries();
            Assert.Equal(3, entries.Count);
            // Indexing is 1-based: entry 2 is K1ABC, the second station, and entry 3 below is the
            // last one, N0CALL.
            Assert.Equal("K1ABC", entries[2].Callsign);
            var callsigns = new List<string>();
            foreach (IStationEntry station in entries)
                callsigns.Add(station.Callsign);
            Assert.Equal(new[] { "W1AW", "K1ABC", "N0CALL" }, callsigns);
            IStationEntry entry = entries[3];
            // An entry exposes the first five constructor values; name and address are not read
            // here.
            Assert.Equal(new object[] { "N0CALL", "On", "Denver, CO", 1003, "11:00" }, new object[] { entry.Callsign, entry.Status, entry.Location, entry.NodeNumber, entry.LocalTime });
        }

        [Fact]
        public void SetupAndSysopConfiguration()
        {
            SetupConfig setup = new SetupConfig();
            setup.Apply(true);
            setup.Apply(false);
            SysopConfig sysop = new SysopConfig();
            sysop.Apply(true);
            sysop.Apply(false);
            // Apply with true and with false each reach the server once, in call order, for both
            // configuration objects.
            Assert.Equal(new[] { "SetupConfig.Apply(True)", "SetupConfig.Apply(False)", "SysopConfig.Apply(True)", "SysopConfig.Apply(False)" }, server.Log);
        }

        [Fact]
        public void UIViewEventSink()
        {
            UIViewEventSink sink = new UIViewEventSink();
            sink.Start();
            sink.Stop();
            // Only the order in which the two calls reach the server is checked.
            Assert.Equal(new[] { "UIViewEventSink.Start()", "UIViewEventSink.Stop()" }, server.Log);
        }
    }
}
