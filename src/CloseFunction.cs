/// <summary>What closing a notice runs, with the parameter kept with it.</summary>
public delegate void CloseFunction(object param);
