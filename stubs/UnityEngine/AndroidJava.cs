// Stands in for the Unity engine: AndroidJavaObject and AndroidJavaClass, the bridge to Java on Android. No Java
// runtime is here, so a call does nothing and throws nothing: it returns the type's default, or a fresh stand-in
// object where a Java object is asked for, so chained calls go on.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { }

		static T Result<T>()
		{
			if (typeof(AndroidJavaObject).IsAssignableFrom(typeof(T)))
				return (T)(object)(typeof(T) == typeof(AndroidJavaClass) ? new AndroidJavaClass("java.lang.Object") : new AndroidJavaObject("java.lang.Object"));
			return default(T);
		}

		public T Call<T>(string methodName, params object[] args) { return Result<T>(); }
		public void CallStatic(string methodName, params object[] args) { }
		public T Get<T>(string fieldName) { return Result<T>(); }
		public T GetStatic<T>(string fieldName) { return Result<T>(); }

		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
