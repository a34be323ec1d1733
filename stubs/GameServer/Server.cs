// Stand-in for the game server: TCP on 127.0.0.1, frames as the Sellelio stand-in writes them (Frame). It answers each
// request under its id with the reply kept for that id in its replies folder, <repliesDir>/<id>.json: JSON filled into the
// message type that the game's own CProtoBufferDecode gives for that id; with no file, an empty message of that type (an
// empty body if the decoder knows no type). A reply kept for a value of a field of the request,
// <repliesDir>/<id>.<field>=<value>.json (e.g. 1054.type=2.json, 1061.email_id=7.json, 1032.code=TATA2015.json), is
// used before <id>.json. <repliesDir>/<id>.error.json instead answers the request under EN_NW_ERROR,
// as the server refuses a request: JSON filled into that id's type (ErrorMsg: code, msg). No other logic. It keeps, per
// connection, what it received, for tests to read.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using Newtonsoft.Json;
using Sellelio.Unity.Net.Client;

namespace GameServer
{
    /// <summary>A request as received: its id, its body, and the body decoded as the type the game sends under that id
    /// (Requests.Types; null for an id the game sends with an empty body).</summary>
    public sealed class Request
    {
        public int Id { get; internal set; }
        public byte[] Body { get; internal set; }
        public object Message { get; internal set; }
        public string Command { get { return ((ENetWorkCommand)Id).ToString(); } }

        public override string ToString()
        {
            return Id + " " + Command + (Message == null ? "" : " " + Message.GetType().Name + " " + JsonConvert.SerializeObject(Message));
        }
    }

    /// <summary>One client connection and the requests it sent, in order.</summary>
    public sealed class Connection
    {
        readonly List<Request> received_ = new List<Request>();
        internal TcpClient client_;

        public int Number { get; internal set; }
        public Request[] Received { get { lock (received_) return received_.ToArray(); } }
        internal void Add(Request request) { lock (received_) received_.Add(request); }
    }

    public class Server
    {
        public const int DefaultPort = 7091;   // CGameMain's own fallback address is 127.0.0.1:7091

        readonly List<Connection> connections_ = new List<Connection>();
        readonly ConcurrentDictionary<int, Type> replyTypes_ = new ConcurrentDictionary<int, Type>();
        TcpListener listener_;
        Thread acceptThread_;

        /// <summary>port 0: any free port (Port tells which, after Start).</summary>
        public Server(int port, string repliesDir)
        {
            Port = port;
            RepliesDir = repliesDir;
        }

        public int Port { get; private set; }
        public string RepliesDir { get; private set; }
        /// <summary>Where the server says what it receives and answers (null: nowhere).</summary>
        public Action<string> Log;

        /// <summary>The replies folder kept in the repo (stubs/GameServer/replies of the checkout this runs from).</summary>
        public static string ShippedReplies { get { return Folders.Find("replies"); } }

        public Connection[] Connections { get { lock (connections_) return connections_.ToArray(); } }
        /// <summary>Every request received, connection after connection.</summary>
        public Request[] Received { get { return Connections.SelectMany(c => c.Received).ToArray(); } }

        public void Start()
        {
            // The decoder logs each id it is asked about: ask it about every command now, on the caller's thread, unheard.
            TextWriter writer = UnityEngine.Debug.writer;
            UnityEngine.Debug.writer = TextWriter.Null;
            try { foreach (int id in Enum.GetValues(typeof(ENetWorkCommand))) ReplyType(id); }
            finally { UnityEngine.Debug.writer = writer; }
            listener_ = new TcpListener(IPAddress.Loopback, Port);
            listener_.Start();
            Port = ((IPEndPoint)listener_.LocalEndpoint).Port;
            acceptThread_ = new Thread(Accept) { IsBackground = true, Name = "GameServer accept" };
            acceptThread_.Start();
        }

        public void Stop()
        {
            if (listener_ == null) return;
            listener_.Stop();
            foreach (Connection c in Connections) c.client_.Dispose();
            acceptThread_.Join(1000);
            listener_ = null;
        }

        void Accept()
        {
            while (true)
            {
                TcpClient client;
                try { client = listener_.AcceptTcpClient(); }
                catch (Exception) { return; }   // stopped
                Connection c = new Connection { client_ = client };
                lock (connections_) { c.Number = connections_.Count + 1; connections_.Add(c); }
                Say("connection " + c.Number + " opened");
                new Thread(() => Serve(c)) { IsBackground = true, Name = "GameServer connection " + c.Number }.Start();
            }
        }

        void Serve(Connection c)
        {
            try
            {
                NetworkStream stream = c.client_.GetStream();
                while (true)
                {
                    int id;
                    byte[] body = Frame.Read(stream, out id);
                    if (body == null) break;
                    Request request = new Request { Id = id, Body = body, Message = Requests.Decode(id, body) };
                    c.Add(request);
                    string from;
                    int replyId = id;
                    if (File.Exists(ErrorFile(id))) replyId = (int)ENetWorkCommand.EN_NW_ERROR;
                    byte[] reply = replyId == id ? Reply(id, ReplyFile(request), out from) : Reply(replyId, ErrorFile(id), out from);
                    Frame.Write(stream, replyId, reply);
                    Say("connection " + c.Number + ": " + request + " -> " + from);
                }
                Say("connection " + c.Number + " closed by the client");
            }
            catch (Exception e)
            {
                Say("connection " + c.Number + " ended: " + e.GetType().Name + ": " + e.Message);
            }
            c.client_.Dispose();
        }

        // <RepliesDir>/<id>.<field>=<value>.json for the first field of the request whose value has a reply, else <id>.json.
        string ReplyFile(Request request)
        {
            if (request.Message != null)
                foreach (PropertyInfo field in request.Message.GetType().GetProperties())
                {
                    string file = Path.Combine(RepliesDir, request.Id + "." + field.Name + "=" + field.GetValue(request.Message) + ".json");
                    if (File.Exists(file)) return file;
                }
            return Path.Combine(RepliesDir, request.Id + ".json");
        }

        // <RepliesDir>/<id>.error.json: the server's error (EN_NW_ERROR) in answer to the request id.
        string ErrorFile(int id)
        {
            return Path.Combine(RepliesDir, id + ".error.json");
        }

        // The reply's body for id: file filled into the decoder's type for id, else that type empty.
        byte[] Reply(int id, string file, out string from)
        {
            Type type = ReplyType(id);
            if (type == null)
            {
                from = "empty body (no reply type for this id)";
                return new byte[0];
            }
            object message = Activator.CreateInstance(type);
            if (File.Exists(file))
            {
                JsonConvert.PopulateObject(File.ReadAllText(file), message);
                from = type.Name + " from " + file;
            }
            else
            {
                from = "empty " + type.Name;
            }
            using (MemoryStream ms = new MemoryStream())
            {
                ProtoBuf.Serializer.NonGeneric.Serialize(ms, message);
                return ms.ToArray();
            }
        }

        // The message type that the game's own decoder gives for id (null when it knows none: it answers -1 then).
        Type ReplyType(int id)
        {
            return replyTypes_.GetOrAdd(id, i =>
            {
                ProtobufCommand command = new CProtoBufferDecode().Transform(i, new MemoryStream(new byte[0])) as ProtobufCommand;
                return command == null || command.Object is int ? null : command.Object.GetType();
            });
        }

        void Say(string line)
        {
            Action<string> log = Log;
            if (log != null) log(line);
        }
    }

    static class Folders
    {
        // <checkout>/stubs/GameServer/<name>, found upward from this program's folder (else from the current folder).
        public static string Find(string name)
        {
            for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
            {
                string p = Path.Combine(d.FullName, "stubs", "GameServer", name);
                if (Directory.Exists(p)) return p;
            }
            return Path.Combine(Directory.GetCurrentDirectory(), "stubs", "GameServer", name);
        }
    }
}
