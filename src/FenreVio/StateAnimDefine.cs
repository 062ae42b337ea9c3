using UnityEngine;

// 3DScene动画行为定义
namespace FenreVio
{
    public enum StateAnimNames : uint
    {
        /// <summary>
        /// e_Begin and idle both equal 0; later members count up from idle, so inserting one shifts
        /// every value after it.
        /// </summary>
        e_Begin = 0,
        // Idle状态
        idle = 0,           // 正常状态
        prowl_idle,         // 潜行状态
        prone_idle,         // 匍匐状态
        supine_idle,        // 仰卧状态
        fight_idle,         // 战斗中状态
        ride_idle,          // 骑行中状态
        blindage_idle,      // 隐蔽状态
        // Move状态
        walk,               // 正常状态				
        prowlWalk,          // 潜行状态
        proneMove,          // 匍匐状态
        supineMove,         // 仰卧状态
        rideWalk,           // 骑行状态
        run,                // 战斗中状态
        proneMoveFast,      // 匍匐状态
        supineMoveFast,     // 仰卧状态
        rideRun,            // 骑行状态
        // Die状态
        die,				// 普通状态
        proneDie,			// 匍匐状态
        supineDie,			// 仰卧状态
        rideDie,			// 骑行状态
        // 坐骑动作（默认玩家）
        rideTurnLeft,       // 骑行左转
        rideTurnRight,      // 骑行右转
        /// <summary>
        /// e_End is 22, one past rideTurnRight, usable as the number of animations.
        /// </summary>
        e_End,
    }

    enum AffectorType
    {
        none = 0,
        alpha,
        count
    }
}
