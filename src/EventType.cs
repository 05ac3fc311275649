public enum EventType { VIEW_MY_FRIEND }
