public enum FarmOption { NONE, Water, Fertilize, Insects, Harvest, RemoveFlower }
