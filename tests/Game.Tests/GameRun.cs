using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using GameServer;
using Newtonsoft.Json.Linq;

/// <summary>
/// Runs the game from its start (the Start program) against the server stand-in with a script of
/// input commands, and keeps what the game printed and what the server received.
/// </summary>
public sealed class GameRun
{
    public string Output;
    public List<JObject> Requests;

    /// <summary>The replies the README's start uses, with a test's own replies put over them.</summary>
    public static JObject Replies(string overrides = null)
    {
        JObject r = JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "replies.json")));
        if (overrides != null) foreach (JProperty p in JObject.Parse(overrides).Properties()) r[p.Name] = p.Value;
        return r;
    }

    /// <summary>Logs in as the README's example does.</summary>
    public const string Login = "type Global/LoginUi/Id tom\ntype Global/LoginUi/Pw secret\nclick Global/LoginUi/BtnLogin\nwait 30\n";

    public static GameRun Play(string script, string replies = null, string dataDir = null)
    {
        string dir = dataDir ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        string scriptFile = Path.Combine(dir, "script.txt");
        File.WriteAllText(scriptFile, script + "\nquit\n");
        StringWriter serverLog = new StringWriter();
        using (ReplyServer server = new ReplyServer(0, Replies(replies).ToString(), serverLog))
        {
            ProcessStartInfo psi = new ProcessStartInfo("dotnet")
            {
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
            };
            foreach (string a in new[] { Path.Combine(AppContext.BaseDirectory, "Start.dll"), "--server", server.Url, "--script", scriptFile, "--data", dir })
                psi.ArgumentList.Add(a);
            using (Process p = Process.Start(psi))
            {
                System.Threading.Tasks.Task<string> err = p.StandardError.ReadToEndAsync();
                string output = p.StandardOutput.ReadToEnd();
                if (!p.WaitForExit(120000)) p.Kill();
                GameRun run = new GameRun { Output = output + err.Result };
                lock (server.Requests) run.Requests = new List<JObject>(server.Requests);
                return run;
            }
        }
    }

    /// <summary>The requests of a message kind and command ("m/cmd", or "m" for any command).</summary>
    public List<JObject> Sent(string key)
    {
        string[] k = key.Split('/');
        return Requests.FindAll(r => (string)r["m"] == k[0] && (k.Length < 2 || (string)r["cmd"] == k[1]));
    }

    /// <summary>The lines of the dump printed after the command "dump PATH".</summary>
    public string DumpAfter(string path)
    {
        int at = Output.IndexOf("> dump " + path + "\n", StringComparison.Ordinal);
        if (at < 0) return "";
        int start = at + ("> dump " + path + "\n").Length;
        int end = Output.IndexOf("\n> ", start, StringComparison.Ordinal);
        return end < 0 ? Output.Substring(start) : Output.Substring(start, end - start);
    }
}
