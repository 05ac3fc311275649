/// <summary>The slot a piece of battle gear is worn in (digit 5 of its id).</summary>
public enum EquimentIdx { None, Weapon, Head, Body, Neck, Foot, Ring }
