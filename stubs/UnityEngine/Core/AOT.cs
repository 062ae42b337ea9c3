// Stand-in for AOT.MonoPInvokeCallbackAttribute (UnityEngine.dll): marks a static method called back from native code.
using System;

namespace AOT
{
	[AttributeUsage(AttributeTargets.Method)]
	public class MonoPInvokeCallbackAttribute : Attribute
	{
		public MonoPInvokeCallbackAttribute(Type type) { }
	}
}
