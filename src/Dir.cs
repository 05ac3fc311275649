public enum Dir { L, R, U, D }
