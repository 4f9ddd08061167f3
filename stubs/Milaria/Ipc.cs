// Stand-in for the maker's inter-process messenger (namespace Milaria.Ipc). The first process
// that opens a channel name becomes its server: it listens on a loopback port worked out from the
// name (or MILARIA_IPC_PORT). Later processes connect as clients. A client's Publish reaches the
// server; the server's Publish reaches every client. Messages are JSON lines.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Threading;
using Milaria.Log;

namespace Milaria.Ipc
{
    public interface IMessenger<T>
    {
        void Publish(T value);
        IDisposable Subscribe(Action<T> callback);
    }

    public sealed class Messenger<T> : IMessenger<T>
    {
        public Messenger(string name)
        {
            var port = GetPort(name);
            try
            {
                _listener = new TcpListener(IPAddress.Loopback, port);
                _listener.ExclusiveAddressUse = true;
                _listener.Start();
                IsServer = true;
                new Thread(Accept) { IsBackground = true }.Start();
            }
            catch (SocketException)
            {
                _listener = null;
                var client = new TcpClient();
                client.Connect(IPAddress.Loopback, port);
                Add(client);
            }
        }

        public bool IsServer { get; }

        public void Publish(T value)
        {
            var line = Serialize(value);
            Peer[] dest;
            lock (_peers) dest = _peers.ToArray();
            foreach (var peer in dest)
            {
                try { lock (peer) { peer.Writer.WriteLine(line); peer.Writer.Flush(); } }
                catch (Exception err) { this.LogDebug(err.Message); Remove(peer); }
            }
        }

        public IDisposable Subscribe(Action<T> callback) => _received.Subscribe(callback);

        private void Accept()
        {
            while (true)
            {
                try { Add(_listener.AcceptTcpClient()); }
                catch (Exception) { return; }
            }
        }

        private void Add(TcpClient client)
        {
            var stream = client.GetStream();
            var peer = new Peer
            {
                Client = client,
                Writer = new StreamWriter(stream, new UTF8Encoding(false)),
                Reader = new StreamReader(stream, new UTF8Encoding(false)),
            };
            lock (_peers) _peers.Add(peer);
            new Thread(() => Read(peer)) { IsBackground = true }.Start();
        }

        private void Read(Peer peer)
        {
            try
            {
                for (var line = peer.Reader.ReadLine(); line != null; line = peer.Reader.ReadLine())
                {
                    try { _received.Publish(Deserialize(line)); }
                    catch (Exception err) { this.LogWarn(err); }
                }
            }
            catch (Exception err) { this.LogDebug(err.Message); }
            Remove(peer);
        }

        private void Remove(Peer peer)
        {
            lock (_peers) _peers.Remove(peer);
            peer.Client.Close();
        }

        private static int GetPort(string name)
        {
            var env = Environment.GetEnvironmentVariable("MILARIA_IPC_PORT");
            if (int.TryParse(env, out var port)) return port;
            var hash = 17;
            foreach (var c in name) hash = unchecked(hash * 31 + c);
            return 40000 + (int)((uint)hash % 20000);
        }

        private static string Serialize(T value)
        {
            using (var ms = new MemoryStream())
            {
                new DataContractJsonSerializer(typeof(T)).WriteObject(ms, value);
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }

        private static T Deserialize(string line)
        {
            using (var ms = new MemoryStream(Encoding.UTF8.GetBytes(line)))
            {
                return (T)new DataContractJsonSerializer(typeof(T)).ReadObject(ms);
            }
        }

        private sealed class Peer
        {
            public TcpClient Client;
            public StreamWriter Writer;
            public StreamReader Reader;
        }

        private readonly TcpListener _listener;
        private readonly List<Peer> _peers = new List<Peer>();
        private readonly RelayEvent<T> _received = new RelayEvent<T>();
    }
}
