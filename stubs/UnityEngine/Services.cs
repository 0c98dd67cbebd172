// Stand-in for the Unity engine: WWW downloads (http(s) through HttpClient, file:// from disk), a
// plain sign-in and leaderboard service in place of the platform's (Social), and a plain stand-in
// for the Android plug-in (AndroidJavaClass, AndroidJavaObject) that reports each call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW
    {
        private static readonly HttpClient client = new HttpClient();
        private readonly string url;
        private readonly Task<byte[]> download;

        public WWW(string url)
        {
            this.url = url;
            try
            {
                Uri uri = new Uri(url);
                download = uri.IsFile ? Task.FromResult(File.ReadAllBytes(uri.LocalPath)) : client.GetByteArrayAsync(uri);
            }
            catch (Exception e)
            {
                download = Task.FromException<byte[]>(e);
            }
        }

        public bool isDone { get { return download.IsCompleted; } }
        public string error { get { return download.IsFaulted ? download.Exception.InnerException.Message : null; } }
        public byte[] bytes { get { return download.IsCompletedSuccessfully ? download.Result : null; } }
        public string text { get { return bytes == null ? "" : Encoding.UTF8.GetString(bytes); } }
        public Texture2D texture { get { return new Texture2D(bytes, Path.GetFileName(url)); } }
    }

    public class LocalUser
    {
        public bool authenticated { get; internal set; }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            Engine.Report("signed in");
            callback(true);
        }
    }

    public static class Social
    {
        private static readonly Dictionary<string, long> best = new Dictionary<string, long>();
        public static readonly LocalUser localUser = new LocalUser();

        /// <summary>Keeps each board's best score; refused when not signed in.</summary>
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            bool ok = localUser.authenticated;
            if (ok && (!best.ContainsKey(board) || best[board] < score)) best[board] = score;
            Engine.Report("leaderboard " + board + ": score " + score + (ok ? "" : " refused, not signed in"));
            callback(ok);
        }

        public static void ShowLeaderboardUI()
        {
            Engine.Report("leaderboards: " + string.Join(", ", best.Select(b => b.Key + " best " + b.Value)));
        }

        internal static void SignOut()
        {
            localUser.authenticated = false;
            best.Clear();
        }
    }

    public class AndroidJavaObject
    {
        protected readonly string className;

        public AndroidJavaObject(string className) { this.className = className; }

        public void Call(string methodName, params object[] args)
        {
            // Only reports the call, whereas Unity invokes the Java method.
            Engine.Report("android " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }

        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject
        {
            Engine.Report("android " + className + "." + fieldName);
            // Builds a reporting object named after the field, where Unity reads the static field
            // from Java.
            return (T)new AndroidJavaObject(className + "." + fieldName);
        }
    }
}
