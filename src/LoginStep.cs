/// <summary>The panels of the login screen.</summary>
public enum LoginStep { Entry, Reg, Bind }
