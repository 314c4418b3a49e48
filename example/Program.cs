// Example: starts the stand-in server with a few stations, connects the callsigns given on the
// command line through a session, appends them to a callsign list and prints the server's log.
namespace Example
{
    using System;
    using EchoLink;
    using Host;

    static class Program
    {
        static void Main(string[] args)
        {
            // No commands are passed, so the server's command list is empty, and these three
            // stations in this order form its directory.
            var server = new Server(new[]
            {
                new Station("W1AW", "On", "Newington, CT", 1001, "12:00", "Club Station", "192.0.2.1"),
                new Station("K1ABC", "Busy", "Boston, MA", 1002, "12:00", "Home Station", "192.0.2.2"),
                new Station("N0CALL", "On", "Denver, CO", 1003, "10:00", "Mountain Link", "192.0.2.3"),
            });
            // Start registers a class factory for each creatable class, so it has to run before
            // the session and callsign list below are created.
            server.Start();

            EchoLinkSession session = new EchoLinkSession();
            _IEchoLinkSessionEvents_Event events = Server.Events(session);
            events.Connected += (sCall, sName, sAddr) => Console.WriteLine("Connected: {0}, {1}, {2}", sCall, sName, sAddr);
            events.Disconnected += sCall => Console.WriteLine("Disconnected: " + sCall);
            foreach (string call in args)
            {
                session.Connect(call, true);
                Console.WriteLine("IsPeerConnected({0}): {1}", call, session.IsPeerConnected(call));
            }
            session.DisconnectAll();

            CallsignList callsigns = new CallsignList();
            foreach (string call in args)
                callsigns.Append(call);
            // Enumeration runs through the IEnumVARIANT proxy, which returns one item per Next
            // call in the order the items were appended.
            foreach (object call in callsigns)
                Console.WriteLine("Callsign list: " + call);

            // Each log line is the member name with its arguments, so appending W1AW is logged as
            // CallsignList.Append(W1AW).
            foreach (string call in server.Log)
                Console.WriteLine("Server log: " + call);
        }
    }
}
