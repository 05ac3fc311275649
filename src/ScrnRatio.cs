public enum ScrnRatio { H3V2, H5V3 }
