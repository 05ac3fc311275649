/// <summary>The font of a GUIText: the button font or the content font.</summary>
public enum FontType { BTN, CONTENT }
