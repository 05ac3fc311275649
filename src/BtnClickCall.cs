/// <summary>What a tip dialog's button runs, with the parameter given to the dialog.</summary>
public delegate void BtnClickCall(object param);
