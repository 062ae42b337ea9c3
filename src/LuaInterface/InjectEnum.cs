/*
 * Declares injection markers: a flags enum whose power-of-two values combine, with None as zero,
 * and add or subtract event operations.
 */
using System;

namespace LuaInterface
{
    /// <summary>
    /// 注入类型标记
    /// </summary>
    [Flags]
    public enum InjectType
    {
        None = 0,
        After = 1,
        Before = 2,
        Replace = 4,
        ReplaceWithPreInvokeBase = 8,
        ReplaceWithPostInvokeBase = 16,
    }

    /// <summary>
    /// 注入的操作
    /// </summary>
    public enum EventOp
    {
        None,
        Add,
        Sub
    }
}
