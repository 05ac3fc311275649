/// <summary>What a confirmation's Cancel runs, with the parameter given to the dialog.</summary>
public delegate void CancelFunction(object param);
