/// <summary>State of a street house entry ("s"): lived in, for sale, closed.</summary>
public enum UserState { Live, Salable, Close }
