// Stand-in for UnityEngine's AndroidJavaObject: there is no Android here, so calls do nothing and return defaults.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { }
		public T Call<T>(string methodName, params object[] args) => default(T);
		public T CallStatic<T>(string methodName, params object[] args) => default(T);
		public T GetStatic<T>(string fieldName) => default(T);
		public void Dispose() { }
	}
}
