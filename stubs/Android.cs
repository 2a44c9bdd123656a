// Stand-in for Unity's Android JNI bridge, AndroidJavaObject and AndroidJavaClass (UnityEngine): every call answers plainly and does nothing.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { }

		public void Call(string methodName, params object[] args) { }

		// A new object for AndroidJavaObject, the default otherwise.
		public ReturnType Call<ReturnType>(string methodName, params object[] args) { return Answer<ReturnType>(); }
		public FieldType GetStatic<FieldType>(string fieldName) { return Answer<FieldType>(); }

		static T Answer<T>()
		{
			return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject("java.lang.Object") : default(T);
		}

		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
