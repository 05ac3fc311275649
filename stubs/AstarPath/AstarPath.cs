// Stand-in for the A* pathfinding asset: a grid of one-unit nodes on the ground plane (x, z) that
// keeps which nodes are passable. SetNodes marks every node whose centre lies inside the bounds.
using System.Collections.Generic;
using UnityEngine;

public class AstarPath
{
    private static AstarPath instance;
    private readonly Dictionary<long, bool> blocked = new Dictionary<long, bool>();
    /// <summary>Size of a node in world units.</summary>
    public float nodeSize = 1f;

    public static AstarPath active { get { if (instance == null) instance = new AstarPath(); return instance; } set { instance = value; } }

    private long Key(int x, int z) { return ((long)x << 32) ^ (uint)z; }

    /// <summary>Marks the nodes inside bounds walkable or not; the flag for a later graph scan is not used.</summary>
    public void SetNodes(bool walkable, Bounds bounds, bool rescan)
    {
        Vector3 min = bounds.min, max = bounds.max;
        for (int x = Mathf.CeilToInt(min.x / nodeSize - 0.5f); (x + 0.5f) * nodeSize <= max.x; x++)
            for (int z = Mathf.CeilToInt(min.z / nodeSize - 0.5f); (z + 0.5f) * nodeSize <= max.z; z++)
            {
                if (walkable) blocked.Remove(Key(x, z));
                else blocked[Key(x, z)] = true;
            }
    }

    /// <summary>Whether the node under a world point is passable.</summary>
    public bool IsWalkable(Vector3 p)
    {
        return !blocked.ContainsKey(Key(Mathf.FloorToInt(p.x / nodeSize), Mathf.FloorToInt(p.z / nodeSize)));
    }
}
