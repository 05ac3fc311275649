public enum TaskIdx { Task24 }
