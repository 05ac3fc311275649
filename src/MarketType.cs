public enum MarketType { Item }
