public enum ResourceModule { RM_ICON }
