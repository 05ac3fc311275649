/// <summary>Gets a loaded item model: the parameter is { itemId, model GameObject, caller's param }.</summary>
public delegate void NativeCallback(object param);
