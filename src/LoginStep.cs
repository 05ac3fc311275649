public enum LoginStep { Entry }
