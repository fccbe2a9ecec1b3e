// Stands in for Prime31's plugin helpers (not in the tree): Utils.logObject, which writes an object, or each item of a
// list, to the log.
using System.Collections;
using UnityEngine;

namespace Prime31
{
	public static class Utils
	{
		public static void logObject(object obj)
		{
			var list = obj as IEnumerable;
			if (list == null || obj is string)
			{
				Debug.Log(obj);
				return;
			}
			foreach (var item in list)
				Debug.Log(item);
		}
	}
}
