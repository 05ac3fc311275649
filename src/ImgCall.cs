using UnityEngine;

/// <summary>Gets an image: its key, the texture and the caller's parameter.</summary>
public delegate void ImgCall(string key, Texture tt, object param);
