/*
 * Declares enums for character state, stance, body part, turn direction, equipment slot, object
 * kind and camera mode.
 */
using UnityEngine;

public enum CharStates
{
     e_begin = 0,
     /// <summary>
     /// e_idle shares 0 with e_begin, so the two compare equal; the states run 0 to 4.
     /// </summary>
     e_idle  = 0,
     e_moving = 1,
     e_death = 2,
     e_control = 3,
     e_aim = 4,
     e_count = 5//计数终点
}

public enum CharStandState
{
    e_standing = 0,
    e_prowl,
    e_prone,
    e_supine,
    e_ride
}
public enum CharPart
{
    //部位，取值顺序,
    e_head = 0,
    e_armL,
    e_armR,
    e_legL,
    e_legR,
    e_torso,
    e_pelvis,

    /// <summary>
    /// count is 7, one past e_pelvis.
    /// </summary>
    count
}

public enum TURN_DIR
{
    none =0,
    left,
    right
}

public enum CharEquip
{
    e_Hair = 0,
    e_Torso,
    e_Leg,
    e_Feet,

    count
}

public enum ObjectType
{
    e_none = 0,
    e_character,
    e_dynamicObj,
    e_Player,
    e_EquipNPC,
    e_CombineMonster,
    e_Weapon,
    e_UIModel,
    e_Build,
    e_Pickup,
    e_DeadBox,
    e_Backpack,
    e_Vehicle,
    e_Binder,
    e_CutsceneTarget,
    e_SubObject,
    e_Roof,
    e_UIVehicle,
    /// <summary>
    /// Count is 18, one past e_UIVehicle.
    /// </summary>
    Count
}

public enum CameraState
{
    DEFAULE =0,
    MMO,
    SIGHT,
}
