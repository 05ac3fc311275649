/// <summary>The groups of resources the resource list names; a group is ready when all its files are loaded.</summary>
public enum ResourceModule { RM_ICON }
