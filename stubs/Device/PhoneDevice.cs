// Stand-in for the phone the game runs on: what only a phone can do. It keeps a device id in a
// file, records the native calls and views the game asks for (nothing is shown), keeps the text
// typed into native text fields, picks no image, and its app store never completes a purchase:
// every purchase answers unpaid, unless a test's own call sets otherwise.
using System;
using System.Collections.Generic;
using System.IO;

public static class PhoneDevice
{
    /// <summary>Where the device id is kept.</summary>
    public static string idFile = Path.Combine(Path.GetTempPath(), "game-data", "device-id");
    private static string id;
    private static bool paid;
    private static readonly Dictionary<string, string> fields = new Dictionary<string, string>();

    /// <summary>Each native call, view, invitation or purchase asked for, as "name arg arg...".</summary>
    public static readonly List<string> calls = new List<string>();

    /// <summary>The device's unique id, made once and kept.</summary>
    public static string UniqueId()
    {
        if (id != null) return id;
        if (File.Exists(idFile)) id = File.ReadAllText(idFile).Trim();
        if (string.IsNullOrEmpty(id))
        {
            id = Guid.NewGuid().ToString("N");
            Directory.CreateDirectory(Path.GetDirectoryName(idFile));
            File.WriteAllText(idFile, id);
        }
        return id;
    }

    public static void Call(string name, params string[] args)
    {
        string line = name + (args.Length > 0 ? " " + string.Join(" ", args) : "");
        calls.Add(line);
        Console.WriteLine("[device] " + line);
    }

    /// <summary>Asks the app store for a product: true only if it was paid for.</summary>
    public static bool Buy(string product)
    {
        Call("buy", product);
        return paid;
    }

    /// <summary>For a test's own call only: makes the store answer paid (or unpaid again).</summary>
    public static void SetPaidForTest(bool value) { paid = value; }

    /// <summary>The text in a native text field, as typed by the user (the start's type command).</summary>
    public static string Field(string name, string current)
    {
        string v;
        return fields.TryGetValue(name, out v) ? v : current;
    }
    public static void Type(string name, string text) { fields[name] = text; }
    public static bool HasField(string name) { return fields.ContainsKey(name); }
}
