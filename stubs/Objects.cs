// Stand-ins for the session server program's other objects: the callsign and command lists, the
// station list, the two configurations and the UI view event sink. Where the library's interface
// hands out an enumerator, the object implements its own declaration of that interface (same GUID,
// same member order) that returns a native IEnumVARIANT proxy from the ole32 stand-in.
namespace Host
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using EchoLink;

    [ComImport, Guid("9FA5F009-0F2B-4270-96DC-1FFB01B95FBA")]
    interface ICallsignListServer
    {
        IntPtr GetEnumerator();
        void Append([MarshalAs(UnmanagedType.Struct)] object sItem);
    }

    [ComImport, Guid("230A7382-3389-46E1-B78D-0500F8434786")]
    interface ICommandListServer
    {
        IntPtr GetEnumerator();
    }

    [ComImport, Guid("9A59C54E-FFF2-4493-B4FC-03DC6B4D4A31")]
    interface IStationEntriesServer
    {
        IntPtr GetEnumerator();
        IStationEntry this[int n] { [return: MarshalAs(UnmanagedType.Interface)] get; }
        int Count { get; }
    }

    [ComImport, Guid("00020404-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    interface IEnumVariantServer
    {
        [PreserveSig]
        int Next(int celt, [MarshalAs(UnmanagedType.Struct)] out object rgVar, out int pCeltFetched);
        [PreserveSig]
        int Skip(int celt);
        void Reset();
        IntPtr Clone();
    }

    sealed class Enumerator : IEnumVariantServer
    {
        const int S_OK = 0;
        const int S_FALSE = 1;

        readonly IList items;
        int position;

        Enumerator(IList items, int position)
        {
            this.items = items;
            this.position = position;
        }

        /// <summary>
        /// What the caller gets: a native IEnumVARIANT proxy over a new enumerator of the items.
        /// </summary>
        public static IntPtr Over(IList items) => Server.CreateEnumVariantProxy(new Enumerator(items, 0).Pointer());

        public int Next(int celt, out object rgVar, out int pCeltFetched)
        {
            pCeltFetched = position < items.Count ? 1 : 0;
            rgVar = pCeltFetched == 1 ? items[position++] : null;
            return pCeltFetched == 1 ? S_OK : S_FALSE;
        }

        public int Skip(int celt)
        {
            position = Math.Min(position + celt, items.Count);
            return position < items.Count ? S_OK : S_FALSE;
        }

        public void Reset() => position = 0;

        public IntPtr Clone() => new Enumerator(items, position).Pointer();

        IntPtr Pointer() => Marshal.GetComInterfaceForObject(this, typeof(IEnumVariantServer));
    }

    /// <summary>
    /// An object that the server created, and logs each call that reaches it on.
    /// </summary>
    abstract class ServerObject
    {
        internal Server server;
    }

    sealed class CallsignListObject : ServerObject, ICallsignListServer
    {
        readonly List<object> items = new List<object>();

        public IntPtr GetEnumerator()
        {
            server.Called("CallsignList.GetEnumerator");
            return Enumerator.Over(items);
        }

        public void Append(object sItem)
        {
            server.Called("CallsignList.Append", sItem);
            items.Add(sItem);
        }
    }

    sealed class CommandListObject : ServerObject, ICommandListServer
    {
        public IntPtr GetEnumerator()
        {
            server.Called("CommandList.GetEnumerator");
            return Enumerator.Over(server.Commands);
        }
    }

    /// <summary>
    /// The directory's stations in order; the indexer counts from 1.
    /// </summary>
    sealed class StationEntriesObject : ServerObject, IStationEntriesServer
    {
        public IntPtr GetEnumerator()
        {
            server.Called("StationEntries.GetEnumerator");
            return Enumerator.Over(server.Directory);
        }

        public IStationEntry this[int n]
        {
            get
            {
                server.Called("StationEntries.Item", n);
                return server.Directory[n - 1];
            }
        }

        public int Count
        {
            get
            {
                server.Called("StationEntries.Count");
                return server.Directory.Count;
            }
        }
    }

    sealed class SetupConfigObject : ServerObject, ISetupConfig
    {
        public void Apply(bool bSave) => server.Called("SetupConfig.Apply", bSave);
    }

    sealed class SysopConfigObject : ServerObject, ISysopConfig
    {
        public void Apply(bool bSave) => server.Called("SysopConfig.Apply", bSave);
    }

    sealed class UIViewEventSinkObject : ServerObject, IUIViewEventSink
    {
        public void Start() => server.Called("UIViewEventSink.Start");

        public void Stop() => server.Called("UIViewEventSink.Stop");
    }
}
