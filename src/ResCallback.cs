/// <summary>Gets a resource the Store loaded: its path, the resource (null when it failed) and the caller's parameter.</summary>
public delegate void ResCallback(string path, object obj, object param);
