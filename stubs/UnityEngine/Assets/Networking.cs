// Stand-in for the UnityEngine.Networking namespace: src imports it (LuaFramework/Util.cs) without naming a type of it.
namespace UnityEngine.Networking
{
	internal static class NamespaceAnchor { }
}
