public enum PlantQuality { PQ_NORMAL, PQ_GOOD, PQ_WELL }
