// Stand-in for UnityEngine.AndroidJavaClass/AndroidJavaObject: there is no Java VM off Android, so using them throws.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		internal AndroidJavaObject() { }

		internal static Exception NoJava(string name) => new InvalidOperationException("AndroidJavaObject: no Java VM on this platform (" + name + ")");

		public T Call<T>(string methodName, params object[] args) => throw NoJava(methodName);
		public T CallStatic<T>(string methodName, params object[] args) => throw NoJava(methodName);
		public void CallStatic(string methodName, params object[] args) => throw NoJava(methodName);
		public T GetStatic<T>(string fieldName) => throw NoJava(fieldName);
		/// <summary>
		/// The body is empty here; Unity's Dispose releases the reference to the Java object.
		/// </summary>
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) => throw NoJava(className);
	}
}
