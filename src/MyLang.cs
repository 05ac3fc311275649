/// <summary>The language the texts are in: simplified Chinese, traditional Chinese, Korean, English.</summary>
public enum MyLang { CN, TW, KR, EN }
