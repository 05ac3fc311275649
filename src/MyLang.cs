public enum MyLang { CN, TW, KR }
