public enum MyPlat { NONE }
