// Stand-in for the Sellelio.Unity.Net.Client TCP client: connects in the background, sends protobuf messages as Frame frames, queues what arrives for the game thread's Poll().
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;

namespace Sellelio.Unity.Net.Client
{
    public enum ConnectionEventKind { Connected, ConnectFailed, Closed, DecodeError }

    /// <summary>Queued among the received commands, in order, so the frame loop learns of connects, failures and closes.</summary>
    public class ConnectionEvent : ICommand
    {
        public ConnectionEvent(ConnectionEventKind kind, string message) { Kind = kind; Message = message; }
        public ConnectionEventKind Kind { get; private set; }
        public string Message { get; private set; }
        public string Name { get { return Kind.ToString(); } }
        public override string ToString() { return Kind + ": " + Message; }
    }

    public class ProtobufClient : IDisposable
    {
        struct RawFrame { public int Id; public byte[] Body; }

        readonly ProtobufTransform transform;
        readonly object gate = new object();
        readonly object sendGate = new object();
        readonly Queue<object> inbox = new Queue<object>();   // RawFrame or ConnectionEvent
        TcpClient tcp;
        NetworkStream stream;
        int generation;                                       // bumped by Connect/Close: a stale reader thread drops what it has
        bool connecting;
        string lastError;

        public ProtobufClient(ProtobufTransform transform)
        {
            if (transform == null) throw new ArgumentNullException("transform");
            this.transform = transform;
        }

        public int ConnectTimeoutMs = 5000;
        public int SendTimeoutMs = 5000;

        public bool Connected { get { lock (gate) return stream != null; } }
        public bool Connecting { get { lock (gate) return connecting; } }
        /// <summary>The latest connect/read/send/decode error, null if none since the last Connect.</summary>
        public string LastError { get { lock (gate) return lastError; } }

        /// <summary>Starts connecting and returns at once; a Connected or ConnectFailed event follows in Poll().</summary>
        public void Connect(string host, int port)
        {
            Close();
            int gen;
            lock (gate) { gen = ++generation; connecting = true; lastError = null; }
            Thread t = new Thread(() => Run(gen, host, port)) { IsBackground = true, Name = "ProtobufClient " + host + ":" + port };
            t.Start();
        }

        /// <summary>Closes the connection (if any) and drops everything not yet polled. Queues no event.</summary>
        public void Close()
        {
            lock (gate)
            {
                generation++;
                connecting = false;
                stream = null;
                if (tcp != null) { tcp.Dispose(); tcp = null; }
                inbox.Clear();
            }
        }

        public void Dispose() { Close(); }

        /// <summary>Serialises message (null: empty body) and sends it as one frame. False if not connected (LastError set)
        /// or if the write failed (then the connection is closed and a Closed event queued).</summary>
        public bool Send<T>(int commandId, T message)
        {
            byte[] body;
            using (MemoryStream ms = new MemoryStream())
            {
                if (message != null) ProtoBuf.Serializer.Serialize(ms, message);
                body = ms.ToArray();
            }
            NetworkStream s; int gen;
            lock (gate) { s = stream; gen = generation; }
            if (s == null)
            {
                lock (gate) lastError = "send of command " + commandId + " while not connected";
                return false;
            }
            try
            {
                lock (sendGate) Frame.Write(s, commandId, body);
                return true;
            }
            catch (Exception e)
            {
                End(gen, ConnectionEventKind.Closed, "send failed: " + Describe(e));
                return false;
            }
        }

        /// <summary>Call from the game thread: returns what arrived since the last call, in order. Frames are decoded here,
        /// on the caller's thread, through the ProtobufTransform; a decode failure becomes a DecodeError event.</summary>
        public ICommand[] Poll()
        {
            object[] items;
            lock (gate)
            {
                if (inbox.Count == 0) return new ICommand[0];
                items = inbox.ToArray();
                inbox.Clear();
            }
            List<ICommand> result = new List<ICommand>(items.Length);
            foreach (object item in items)
            {
                if (!(item is RawFrame)) { result.Add((ICommand)item); continue; }
                RawFrame f = (RawFrame)item;
                try
                {
                    ICommand c = transform.Transform(f.Id, new MemoryStream(f.Body, false));
                    if (c != null) result.Add(c);
                }
                catch (Exception e)
                {
                    string msg = "decoding command " + f.Id + " failed: " + Describe(e);
                    lock (gate) lastError = msg;
                    result.Add(new ConnectionEvent(ConnectionEventKind.DecodeError, msg));
                }
            }
            return result.ToArray();
        }

        void Run(int gen, string host, int port)
        {
            TcpClient c = new TcpClient();
            try
            {
                c.NoDelay = true;
                c.SendTimeout = SendTimeoutMs;
                if (!c.ConnectAsync(host, port).Wait(ConnectTimeoutMs))
                    throw new TimeoutException("timed out after " + ConnectTimeoutMs + " ms");
            }
            catch (Exception e)
            {
                c.Dispose();
                End(gen, ConnectionEventKind.ConnectFailed, "connect to " + host + ":" + port + " failed: " + Describe(e));
                return;
            }
            NetworkStream s = c.GetStream();
            lock (gate)
            {
                if (gen != generation) { c.Dispose(); return; }
                tcp = c; stream = s; connecting = false;
                inbox.Enqueue(new ConnectionEvent(ConnectionEventKind.Connected, host + ":" + port));
            }
            try
            {
                while (true)
                {
                    int id;
                    byte[] body = Frame.Read(s, out id);
                    if (body == null) { End(gen, ConnectionEventKind.Closed, "connection closed by the server"); return; }
                    lock (gate)
                    {
                        if (gen != generation) return;
                        inbox.Enqueue(new RawFrame { Id = id, Body = body });
                    }
                }
            }
            catch (Exception e)
            {
                End(gen, ConnectionEventKind.Closed, "receive failed: " + Describe(e));
            }
        }

        void End(int gen, ConnectionEventKind kind, string message)
        {
            lock (gate)
            {
                if (gen != generation) return;   // closed or reconnected meanwhile: not news
                generation++;
                connecting = false;
                stream = null;
                if (tcp != null) { tcp.Dispose(); tcp = null; }
                lastError = message;
                inbox.Enqueue(new ConnectionEvent(kind, message));
            }
        }

        static string Describe(Exception e)
        {
            while (e is AggregateException && e.InnerException != null) e = e.InnerException;
            return e.Message;
        }
    }
}
