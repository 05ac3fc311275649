public enum MarketObjType { Item, Pet }
