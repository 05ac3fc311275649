using System;
using System.IO;

/// <summary>
/// Start [--server URL] [--script FILE] [--data DIR] [--plat NAME] [--channel NAME]: starts the
/// game against the server at URL (the server stand-in's address), then applies the commands of
/// FILE, or of standard input. --plat and --channel pick the build (a MyPlat name, and the Android
/// store channel); the default is the editor's.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        string server = "http://127.0.0.1:8600/", script = null;
        string data = Path.Combine(Path.GetTempPath(), "game-data");
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--server") server = args[i + 1];
            else if (args[i] == "--script") script = args[i + 1];
            else if (args[i] == "--data") data = args[i + 1];
            else if (args[i] == "--plat") Native.i.myPlat = (MyPlat)Enum.Parse(typeof(MyPlat), args[i + 1]);
            else if (args[i] == "--channel") SwithPlat.channel = args[i + 1];
        }
        GameStart.Boot(server, data);
        TextReader input = script != null ? new StreamReader(script) : Console.In;
        string line;
        while ((line = input.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            if (!GameStart.Run(line, Console.Out)) break;
        }
        return 0;
    }
}
