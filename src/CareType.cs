public enum CareType { None }
