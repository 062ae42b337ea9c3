// Stand-in for LuaFramework's LuaBehaviour: the component that Util.AddLua2GameObject adds to a
// GameObject for a Lua table; nothing calls its members.
using UnityEngine;

namespace LuaFramework
{
    public class LuaBehaviour : MonoBehaviour
    {
    }
}
