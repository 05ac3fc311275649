using System;
using System.IO;

/// <summary>
/// Reads the machine's memory: /proc/meminfo where there is one, otherwise what the runtime's
/// collector reports of the machine (total and in use).
/// </summary>
public class SystemMemoryInfo {

	private const float MB = 1024f * 1024f;
	private const string MEM_INFO = "/proc/meminfo";

	private static SystemMemoryInfo _i;
	public static SystemMemoryInfo i { get { if (_i == null) _i = new SystemMemoryInfo(); return _i; } }

	public MEMORY_INFO_MB GetMemoryInfo() {
		MEMORY_INFO_MB info = new MEMORY_INFO_MB();
		if (!ReadProc(info)) {
			GCMemoryInfo gc = GC.GetGCMemoryInfo();
			info.dwTotalPhys = gc.TotalAvailableMemoryBytes / MB;
			info.dwAvailPhys = Math.Max(0, gc.TotalAvailableMemoryBytes - gc.MemoryLoadBytes) / MB;
		}
		// load is the used share of the total, in percent
		info.dwMemoryLoad = info.dwTotalPhys > 0 ? (info.dwTotalPhys - info.dwAvailPhys) * 100f / info.dwTotalPhys : 0f;
		return info;
	}

	// "MemTotal:  16318480 kB" lines, values in kB
	private bool ReadProc(MEMORY_INFO_MB info) {
		if (!File.Exists(MEM_INFO)) return false;
		long total = -1, avail = -1, free = 0;
		foreach (string line in File.ReadAllLines(MEM_INFO)) {
			string[] parts = line.Split(new char[] { ' ', ':' }, StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length < 2) continue;
			long kb;
			if (!long.TryParse(parts[1], out kb)) continue;
			switch (parts[0]) {
			case "MemTotal": total = kb; break;
			case "MemAvailable": avail = kb; break;
			case "MemFree": free = kb; break;
			}
		}
		if (total <= 0) return false;
		if (avail < 0) avail = free;
		info.dwTotalPhys = total * 1024f / MB;
		info.dwAvailPhys = avail * 1024f / MB;
		return true;
	}
}
