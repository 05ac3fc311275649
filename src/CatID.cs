using UnityEngine;

/// <summary>
/// Names one fighting pet: its owner's user id and the pet's index (dog id) with that owner,
/// written "userId_index". Bosses carry their boss kind. Two CatIDs naming the same pet are equal,
/// so a CatID can key a dictionary.
/// </summary>
public class CatID
{
    public string userId;
    public int index;
    public bool IsBoss;
    public int BossType;

    public CatID()
    {
    }

    public CatID(string userId, int index)
    {
        this.userId = userId;
        this.index = index;
    }

    /// <summary>
    /// No pet named: no owner.
    /// </summary>
    public bool IsNull
    {
        get { return string.IsNullOrEmpty(userId); }
    }

    /// <summary>
    /// Reads "userId_index" (anything after a second '_' is ignored); an empty or unreadable text
    /// gives a null CatID.
    /// </summary>
    public static CatID Parse(string s)
    {
        CatID id = new CatID();
        if (string.IsNullOrEmpty(s))
        {
            return id;
        }
        string[] parts = s.Split('_');
        id.userId = parts[0];
        if (parts.Length > 1)
        {
            id.index = CommonUtils.ParseInt(parts[1]);
        }
        return id;
    }

    public override string ToString()
    {
        return userId + "_" + index;
    }

    public override bool Equals(object obj)
    {
        CatID o = obj as CatID;
        if (o == null)
        {
            return false;
        }
        return o.userId == userId && o.index == index;
    }

    public override int GetHashCode()
    {
        return ToString().GetHashCode();
    }
}
