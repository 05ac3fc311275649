using UnityEngine;

/// <summary>Gets a finished download (or local file load) and the caller's parameter.</summary>
public delegate void LoadCallback(WWW www, object param);
