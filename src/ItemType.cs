public enum ItemType { IN_BAG }
