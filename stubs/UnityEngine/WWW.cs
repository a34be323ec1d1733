// Stand-in for Unity's UnityEngine.WWW and WWWForm. file:// reads the file; http:// is a real request, but only to a host
// that the setting UNITY_WWW_HOSTS maps ("host[:port]=127.0.0.1:port;..."), as the game's named hosts are not reachable:
// an unmapped address fails at once, and the game's own error path runs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields_ = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { fields_.Add(new KeyValuePair<string, string>(fieldName, value)); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
    }

    public sealed class WWW : IDisposable
    {
        static readonly HttpClient http_ = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        // host or host:port as the code names it -> the loopback host:port that stands in for it.
        public static readonly Dictionary<string, string> hostMap = ParseHosts(Environment.GetEnvironmentVariable("UNITY_WWW_HOSTS"));

        readonly Task<byte[]> task_;
        string error_;
        byte[] bytes_;

        public WWW(string url) : this(url, (WWWForm)null) { }
        public WWW(string url, WWWForm form)
        {
            this.url = url;
            if (url.StartsWith("file://")) { Read(() => File.ReadAllBytes(new Uri(url).LocalPath)); return; }
            Uri uri;
            string target;
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri) || !(hostMap.TryGetValue(uri.Authority, out target) || hostMap.TryGetValue(uri.Host, out target)))
            {
                error_ = "Couldn't connect to host " + (uri == null ? url : uri.Authority);
                return;
            }
            var local = new UriBuilder(uri) { Host = target.Split(':')[0], Port = target.Contains(":") ? int.Parse(target.Split(':')[1]) : 80 }.Uri;
            task_ = Fetch(local, form);
        }

        static async Task<byte[]> Fetch(Uri uri, WWWForm form)
        {
            HttpResponseMessage response = form == null ? await http_.GetAsync(uri) : await http_.PostAsync(uri, new FormUrlEncodedContent(form.fields_));
            byte[] body = await response.Content.ReadAsByteArrayAsync();
            if (!response.IsSuccessStatusCode) throw new HttpRequestException((int)response.StatusCode + " " + response.ReasonPhrase);
            return body;
        }

        void Read(Func<byte[]> read)
        {
            try { bytes_ = read(); } catch (Exception e) { error_ = e.Message; }
        }

        static Dictionary<string, string> ParseHosts(string setting)
        {
            return (setting ?? "").Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(p => p.Split('=')).Where(p => p.Length == 2)
                .ToDictionary(p => p[0].Trim(), p => p[1].Trim());
        }

        public string url { get; private set; }
        public bool isDone { get { return task_ == null || task_.IsCompleted; } }
        public float progress { get { return isDone ? 1f : 0f; } }
        public string error
        {
            get
            {
                if (task_ != null && task_.IsCompleted && error_ == null && !task_.IsCompletedSuccessfully)
                    error_ = task_.Exception?.GetBaseException().Message ?? "cancelled";
                return error_;
            }
        }
        public byte[] bytes
        {
            get
            {
                if (bytes_ == null && task_ != null && task_.IsCompletedSuccessfully) bytes_ = task_.Result;
                return bytes_ ?? new byte[0];
            }
        }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
        public AssetBundle assetBundle { get { return AssetBundle.CreateFromMemory(bytes).assetBundle; } }
        public void Dispose() { bytes_ = null; }
    }
}
