/// <summary>
/// Task numbers handed to TaskManager.TaskExecute.
/// </summary>
public enum TaskIdx { Task24 = 24 }
