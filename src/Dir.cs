/// <summary>A direction on the screen: left, right, up, down.</summary>
public enum Dir { L, R, U, D }
