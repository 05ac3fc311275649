public enum EmailType { leaveMsg }
