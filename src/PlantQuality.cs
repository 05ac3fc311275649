/// <summary>
/// Crop quality by the care a plant got (PlantInfo.Quality): 0-1 cares normal, 2-3 well, more good.
/// </summary>
public enum PlantQuality { PQ_NORMAL, PQ_WELL, PQ_GOOD }
