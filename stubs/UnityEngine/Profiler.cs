// Stands in for the Unity engine: the Profiler's memory figures (Unity 5.x, namespace UnityEngine), read from the .NET
// runtime: the managed heap for Mono's, the process's working set for what the engine reserved.
using System;

namespace UnityEngine
{
	public static class Profiler
	{
		public static long GetMonoHeapSize() { return GC.GetGCMemoryInfo().HeapSizeBytes; }

		public static long GetTotalAllocatedMemory() { return GC.GetTotalMemory(false); }

		public static long GetTotalReservedMemory() { return Environment.WorkingSet; }

		public static long GetTotalUnusedReservedMemory() { return Math.Max(0, GetTotalReservedMemory() - GetTotalAllocatedMemory()); }
	}
}
