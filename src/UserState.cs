public enum UserState { Live, Salable, Close }
