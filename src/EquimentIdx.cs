public enum EquimentIdx { None }
