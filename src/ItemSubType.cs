public enum ItemSubType { MEAT, SWEET_BONE }
