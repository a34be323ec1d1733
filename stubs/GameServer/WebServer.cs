// Stand-in for the web hosts the game names (update.portal.example, update.example, cdn.example, the sign-in check at
// 203.0.113.10:9999, the pay check at 203.0.113.11:7660): one HTTP server on 127.0.0.1 that the WWW stand-in reaches
// through the setting UNITY_WWW_HOSTS. It serves the files of its web folder by path (the hosts' paths don't meet), with
// "{GAME_SERVER}" in them read as the game server stand-in's address; and `<path>.sxd` as the resource pack made at start
// from the folder `<path>/` of plain bundle files (.names, .txt), as the cdn packed it: a zip of `<name>.sellelio` bundles,
// each made from a plain file as the Player makes the streaming assets, put as the main asset of a bundle and encrypted
// with the game's CGlobleConfig.SetCrypto.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using UnityEngine;

namespace GameServer
{
    public class WebServer
    {
        public const int DefaultPort = 7092;
        /// <summary>The hosts and addresses the game's code names for WWW.</summary>
        public static readonly string[] Hosts = { "update.portal.example", "update.example", "cdn.example", "203.0.113.10:9999", "203.0.113.11:7660" };

        readonly Dictionary<string, byte[]> packs_ = new Dictionary<string, byte[]>();
        HttpListener listener_;
        Thread thread_;

        public WebServer(int port, string webDir, int gameServerPort)
        {
            Port = port;
            WebDir = Path.GetFullPath(webDir);
            GameServerPort = gameServerPort;
        }

        public int Port { get; private set; }
        public string WebDir { get; private set; }
        public int GameServerPort { get; private set; }
        public Action<string> Log;

        /// <summary>The web folder kept in the repo (stubs/GameServer/web of the checkout this runs from).</summary>
        public static string ShippedWeb { get { return Folders.Find("web"); } }

        /// <summary>The UNITY_WWW_HOSTS value that maps every host the game names to this server.</summary>
        public string HostsSetting { get { return string.Join(";", Hosts.Select(h => h + "=127.0.0.1:" + Port)); } }

        public void Start()
        {
            foreach (string dir in Directory.GetDirectories(WebDir, "*", SearchOption.AllDirectories))
                if (Directory.GetFiles(dir).Any(IsBundleFile))
                    packs_[Path.GetRelativePath(WebDir, dir).Replace('\\', '/') + ".sxd"] = Pack(dir);
            listener_ = new HttpListener();
            listener_.Prefixes.Add("http://127.0.0.1:" + Port + "/");
            listener_.Start();
            thread_ = new Thread(Listen) { IsBackground = true, Name = "WebServer" };
            thread_.Start();
        }

        public void Stop()
        {
            if (listener_ == null) return;
            listener_.Close();
            thread_.Join(1000);
            listener_ = null;
        }

        /// <summary>The pack made from a folder of plain files: SetCrypto of a bundle whose main asset is the zip of their bundles.</summary>
        public static byte[] Pack(string dir)
        {
            byte[] zip;
            using (MemoryStream ms = new MemoryStream())
            {
                using (ZipArchive archive = new ZipArchive(ms, ZipArchiveMode.Create, true))
                {
                    foreach (string file in Directory.GetFiles(dir).Where(IsBundleFile).OrderBy(f => f, StringComparer.Ordinal))
                    {
                        byte[] data = CGlobleConfig.SetCrypto(AssetBundle.PackFile(file));
                        using (Stream s = archive.CreateEntry(Path.GetFileNameWithoutExtension(file) + ".sellelio").Open())
                            s.Write(data, 0, data.Length);
                    }
                }
                zip = ms.ToArray();
            }
            return CGlobleConfig.SetCrypto(AssetBundle.Pack(zip));
        }

        // A plain file that a bundle is made from, as in src/Assets/Bundles: a table (.txt) or the names of art assets (.names).
        static bool IsBundleFile(string file)
        {
            return Path.GetExtension(file) == ".names" || Path.GetExtension(file) == ".txt";
        }

        void Listen()
        {
            while (true)
            {
                HttpListenerContext context;
                try { context = listener_.GetContext(); }
                catch (Exception) { return; }   // stopped
                try { Answer(context); }
                catch (Exception e) { Say(context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath + " failed: " + e.Message); }
            }
        }

        void Answer(HttpListenerContext context)
        {
            string path = Uri.UnescapeDataString(context.Request.Url.AbsolutePath).TrimStart('/');
            string file = Path.GetFullPath(Path.Combine(WebDir, path));
            byte[] body = null;
            string type = "text/plain; charset=utf-8";
            if (packs_.ContainsKey(path))
            {
                body = packs_[path];
                type = "application/octet-stream";
            }
            else if (file.StartsWith(WebDir + Path.DirectorySeparatorChar) && File.Exists(file))
            {
                body = Encoding.UTF8.GetBytes(File.ReadAllText(file).Replace("{GAME_SERVER}", "127.0.0.1:" + GameServerPort));
                if (file.EndsWith(".html")) type = "text/html; charset=utf-8";
            }
            HttpListenerResponse response = context.Response;
            response.StatusCode = body == null ? 404 : 200;
            response.ContentType = type;
            body = body ?? Encoding.UTF8.GetBytes("not found: /" + path);
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body, 0, body.Length);
            response.Close();
            Say(context.Request.HttpMethod + " /" + path + " -> " + response.StatusCode + " (" + body.Length + " bytes)");
        }

        void Say(string line)
        {
            Action<string> log = Log;
            if (log != null) log(line);
        }
    }
}
