/// <summary>What a confirmation's OK runs, with the parameter given to the dialog.</summary>
public delegate void OkFunction(object param);
