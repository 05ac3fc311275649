public enum ShopNewType { NEW, FIRST }
