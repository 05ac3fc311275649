/// <summary>
/// The machine's memory in MB, as SystemMemoryInfo reads it: load in percent, total and free.
/// </summary>
public class MEMORY_INFO_MB {
	public float dwMemoryLoad;
	public float dwTotalPhys;
	public float dwAvailPhys;
}
