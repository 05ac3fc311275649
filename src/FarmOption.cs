/// <summary>
/// The care tool chosen on the farm toolbar (FixUi); a click on a flower applies it.
/// </summary>
public enum FarmOption { NONE, Water, Fertilize, Insects, Harvest, RemoveFlower }
