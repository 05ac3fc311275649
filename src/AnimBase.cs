using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Names of the dogs' base clips. An action name maps to the clip that plays it through the
/// optional table Resources/anim/animbase (one "action=clip" a line); an action the table does not
/// list is played by the clip of the same name.
/// </summary>
public class AnimBase
{
    private const string TABLE_PATH = "anim/animbase";

    private static Dictionary<string, string> clips;

    public static string GetAnimBase(string action)
    {
        if (clips == null)
        {
            clips = LoadTable();
        }
        string clip;
        if (action != null && clips.TryGetValue(action, out clip))
        {
            return clip;
        }
        return action;
    }

    private static Dictionary<string, string> LoadTable()
    {
        Dictionary<string, string> table = new Dictionary<string, string>();
        TextAsset ta = Resources.Load(TABLE_PATH, typeof(TextAsset)) as TextAsset;
        if (ta == null)
        {
            return table;
        }
        foreach (string line in ta.text.Split('\n'))
        {
            string l = line.Trim();
            int eq = l.IndexOf('=');
            if (l.Length == 0 || l.StartsWith("#") || eq <= 0)
            {
                continue;
            }
            table[l.Substring(0, eq).Trim()] = l.Substring(eq + 1).Trim();
        }
        return table;
    }
}
