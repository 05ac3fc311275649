public enum ResourceType { Prefab, Textures }
