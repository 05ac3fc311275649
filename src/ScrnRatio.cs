/// <summary>
/// Screen shapes, width to height: 3:2 and 5:3.
/// </summary>
public enum ScrnRatio { H3V2, H5V3 }
