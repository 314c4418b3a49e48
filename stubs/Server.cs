// Stand-in for the session server program, which runs on a caller's machine and not on this one.
// Started with a station directory and the DTMF commands it knows, it registers a class factory for
// each creatable class of the library, as an out-of-process server does, and serves plain objects
// that keep a log of every call that reaches them.
namespace Host
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.InteropServices;
    using EchoLink;

    public sealed class Server
    {
        const int E_FAIL = unchecked((int)0x80004005);

        internal readonly List<Station> Directory;
        internal readonly List<string> Commands;
        readonly List<ServerObject> objects = new List<ServerObject>();

        /// <summary>
        /// Every call that reached the server, in order, with its arguments as received.
        /// </summary>
        public List<string> Log { get; } = new List<string>();

        public Server(IEnumerable<Station> directory, params string[] commands)
        {
            Directory = directory.ToList();
            Commands = commands.ToList();
        }

        public void Start()
        {
            Register<Session>(typeof(EchoLinkSessionClass));
            Register<CallsignListObject>(typeof(CallsignListClass));
            Register<CommandListObject>(typeof(CommandListClass));
            Register<SetupConfigObject>(typeof(SetupConfigClass));
            Register<SysopConfigObject>(typeof(SysopConfigClass));
            Register<UIViewEventSinkObject>(typeof(UIViewEventSinkClass));
        }

        /// <summary>
        /// Plays the remote side: raises an event on every sink advised on any session.
        /// </summary>
        public void Raise(Action<_IEchoLinkSessionEvents> raise)
        {
            foreach (Session session in objects.OfType<Session>())
                session.Events.Raise(raise);
        }

        /// <summary>
        /// An incoming connect request: each session connects the station unless a handler of
        /// ConnectRequest set pDeny to true.
        /// </summary>
        public void ConnectRequest(string sCall)
        {
            foreach (Session session in objects.OfType<Session>())
                session.ConnectRequest(sCall);
        }

        /// <summary>
        /// The station list, handed to the caller as a COM object over the server's own, as a caller
        /// of the server program gets it. Marshal.GetObjectForIUnknown would give Mono's own object
        /// back, so this asks for a plain runtime callable wrapper.
        /// </summary>
        public IStationEntries StationEntries()
        {
            IntPtr unknown = Marshal.GetIUnknownForObject(new StationEntriesObject { server = this });
            try
            {
                return (IStationEntries)Marshal.GetTypedObjectForIUnknown(unknown, Type.GetType("System.__ComObject"));
            }
            finally
            {
                Marshal.Release(unknown);
            }
        }

        /// <summary>
        /// The runtime's step that Mono lacks: a caller's += on a session goes to the event provider
        /// named by _IEchoLinkSessionEvents_Event, created with the session as its one argument.
        /// </summary>
        public static _IEchoLinkSessionEvents_Event Events(EchoLinkSession session)
        {
            var eventInterface = (ComEventInterfaceAttribute)Attribute.GetCustomAttribute(typeof(_IEchoLinkSessionEvents_Event), typeof(ComEventInterfaceAttribute));
            return (_IEchoLinkSessionEvents_Event)Activator.CreateInstance(eventInterface.EventProvider, session);
        }

        internal void Called(string member, params object[] arguments)
        {
            Log.Add(member + "(" + string.Join<object>(", ", arguments) + ")");
        }

        /// <summary>
        /// A station that is not in the directory, a null or empty one among them, fails with E_FAIL.
        /// </summary>
        internal Station Find(string sStation)
        {
            Station station = Directory.Find(entry => entry.Callsign == sStation);
            if (station == null)
                throw new COMException("Station not in the directory: " + sStation, E_FAIL);
            return station;
        }

        void Register<T>(Type coclass) where T : ServerObject, new()
        {
            var factory = new ClassFactory(() =>
            {
                var created = new T { server = this };
                objects.Add(created);
                return created;
            });
            int cookie;
            Marshal.ThrowExceptionForHR(CoRegisterClassObject(coclass.GUID, factory, CLSCTX_LOCAL_SERVER, REGCLS_MULTIPLEUSE, out cookie));
        }

        const int CLSCTX_LOCAL_SERVER = 4;
        const int REGCLS_MULTIPLEUSE = 1;

        [DllImport("ole32.dll")]
        static extern int CoRegisterClassObject([MarshalAs(UnmanagedType.LPStruct)] Guid rclsid, [MarshalAs(UnmanagedType.IUnknown)] object pUnk, int dwClsContext, int flags, out int lpdwRegister);

        [DllImport("ole32.dll")]
        internal static extern IntPtr CreateEnumVariantProxy(IntPtr enumerator);
    }

    [ComImport, Guid("00000001-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    interface IClassFactory
    {
        void CreateInstance(IntPtr pUnkOuter, ref Guid riid, out IntPtr ppvObject);
        void LockServer(bool fLock);
    }

    sealed class ClassFactory : IClassFactory
    {
        readonly Func<object> create;

        public ClassFactory(Func<object> create)
        {
            this.create = create;
        }

        public void CreateInstance(IntPtr pUnkOuter, ref Guid riid, out IntPtr ppvObject)
        {
            IntPtr unknown = Marshal.GetIUnknownForObject(create());
            try
            {
                Marshal.ThrowExceptionForHR(Marshal.QueryInterface(unknown, ref riid, out ppvObject));
            }
            finally
            {
                Marshal.Release(unknown);
            }
        }

        public void LockServer(bool fLock)
        {
        }
    }

    /// <summary>
    /// A directory entry: what the station list shows of a station, and the name and address that
    /// Connected reports.
    /// </summary>
    public sealed class Station : IStationEntry
    {
        public Station(string callsign, string status, string location, int nodeNumber, string localTime, string name, string address)
        {
            Callsign = callsign;
            Status = status;
            Location = location;
            NodeNumber = nodeNumber;
            LocalTime = localTime;
            Name = name;
            Address = address;
        }

        public string Callsign { get; }
        public string Status { get; }
        public string Location { get; }
        public int NodeNumber { get; }
        public string LocalTime { get; }
        public string Name { get; }
        public string Address { get; }
    }
}
