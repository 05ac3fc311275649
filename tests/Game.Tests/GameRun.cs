using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using GameServer;
using Newtonsoft.Json.Linq;

/// <summary>
/// Runs the game from its start (the Start program) against the server stand-in with a script of
/// input commands, and keeps what the game printed and what the server received.
/// </summary>
public class GameRun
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

    /// <summary>The login reply ("ud") with a change, and further replies beside it.</summary>
    public static string Ud(Action<JObject> change, string more = null)
    {
        JObject ud = (JObject)Replies()["ud"];
        change(ud);
        JObject o = more != null ? JObject.Parse(more) : new JObject();
        o["ud"] = ud;
        return o.ToString();
    }

    /// <summary>The login reply with the player's bag ("bd") replaced, and further replies beside it.</summary>
    public static string Bag(string bd, string more = null)
    {
        return Ud(ud => ud["bd"] = JArray.Parse(bd), more);
    }

    /// <summary>Logs in as the README's example does.</summary>
    public const string Login = "type Global/LoginUi/Id tom\ntype Global/LoginUi/Pw secret\nclick Global/LoginUi/BtnLogin\nwait 30\n";

    public static GameRun Play(string script, string replies = null, string dataDir = null, params string[] startArgs)
    {
        GameRun run = new GameRun();
        run.Run(script, replies, dataDir, startArgs, args =>
        {
            ProcessStartInfo psi = new ProcessStartInfo("dotnet")
            {
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
            };
            psi.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Start.dll"));
            foreach (string a in args) psi.ArgumentList.Add(a);
            using (Process p = Process.Start(psi))
            {
                System.Threading.Tasks.Task<string> err = p.StandardError.ReadToEndAsync();
                string output = p.StandardOutput.ReadToEnd();
                if (!p.WaitForExit(120000)) p.Kill();
                return output + err.Result;
            }
        });
        return run;
    }

    /// <summary>
    /// Writes the script into the data folder (a fresh one when none is given) and runs the game
    /// with start, which gets the Start program's arguments and gives what the game printed,
    /// against the server stand-in with the replies and the files of the folder's "server" folder
    /// (under down/); keeps what the server received.
    /// </summary>
    protected void Run(string script, string replies, string dataDir, string[] startArgs, Func<string[], string> start)
    {
        string dir = dataDir ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        string scriptFile = Path.Combine(dir, "script.txt");
        File.WriteAllText(scriptFile, script + "\nquit\n");
        using (ReplyServer server = new ReplyServer(0, Replies(replies).ToString(), null, Path.Combine(dir, "server")))
        {
            Output = start(new[] { "--server", server.Url, "--script", scriptFile, "--data", dir }.Concat(startArgs ?? new string[0]).ToArray());
            lock (server.Requests) Requests = new List<JObject>(server.Requests);
        }
    }

    /// <summary>The requests of a message kind and command ("m/cmd", or "m" for any command).</summary>
    public List<JObject> Sent(string key)
    {
        string[] k = key.Split('/');
        return Requests.FindAll(r => (string)r["m"] == k[0] && (k.Length < 2 || (string)r["cmd"] == k[1]));
    }

    /// <summary>The x, y and z of a printed position ("pos PATH (x, y, z)").</summary>
    public static float[] Position(string printed)
    {
        return printed.Split('(', ')')[1].Split(',').Select(v => float.Parse(v, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
    }

    /// <summary>How far apart on the floor (in x and z) two printed positions are.</summary>
    public static float FloorDistance(string printed, string other)
    {
        float[] a = Position(printed), b = Position(other);
        return (float)Math.Sqrt((a[0] - b[0]) * (a[0] - b[0]) + (a[2] - b[2]) * (a[2] - b[2]));
    }

    /// <summary>The lines printed after each input command given (e.g. "dump PATH"), in order.</summary>
    public string[] After(string command)
    {
        string cmd = "> " + command + "\n";
        List<string> outs = new List<string>();
        for (int at = Output.IndexOf(cmd, StringComparison.Ordinal); at >= 0; at = Output.IndexOf(cmd, at + 1, StringComparison.Ordinal))
        {
            int start = at + cmd.Length;
            int end = Output.IndexOf("\n> ", start, StringComparison.Ordinal);
            outs.Add(end < 0 ? Output.Substring(start) : Output.Substring(start, end - start));
        }
        return outs.ToArray();
    }

    /// <summary>The dumps printed after each command "dump PATH", in order.</summary>
    public string[] Dumps(string path)
    {
        return After("dump " + path);
    }

    /// <summary>The lines of the dump printed after the first command "dump PATH".</summary>
    public string DumpAfter(string path)
    {
        string[] dumps = Dumps(path);
        return dumps.Length > 0 ? dumps[0] : "";
    }

    /// <summary>The lines of the dump printed after the last command "dump PATH".</summary>
    public string LastDump(string path)
    {
        string[] dumps = Dumps(path);
        return dumps.Length > 0 ? dumps[dumps.Length - 1] : "";
    }
}
