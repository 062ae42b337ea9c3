/*
 * Holds two distinct bit-flag constants that can be OR-combined.
 */
namespace LuaInterface
{
    public static class ToLuaFlags
    {
        public const int INDEX_ERROR = 0x0000001;

        public const int USE_INT64 = 0x00000002;
    }
}
