public enum FontType { BTN, CONTENT }
