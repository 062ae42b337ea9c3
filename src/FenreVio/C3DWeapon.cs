/*
 * Defines a set of numbered categories plus two Entity subclasses, weapon and backpack, which play
 * no animation and mark themselves ready once base component setup returns. WeaponManager holds a
 * left and right Weapon slot, each pairing a prefab path and mount with a C3DWeapon and a waiting
 * flag.
 */
using UnityEngine;
using FenreVio;


public enum E_MiniMap 
{
	/// <summary>
	/// -1 lies below the 0 to 18 range of the other values, so it matches no category.
	/// </summary>
	e_none = -1,
    e_main_player = 0,
    e_other_player = 1,
    e_enemy = 2,
    e_mine = 3,
    e_tree = 4,
    e_building = 5,
    e_floor = 6,
    e_hint = 7,
    e_corpse = 8,
    e_glass = 9,
    e_rock = 10,
    e_stick = 11,
    e_backpack = 12,
    e_door = 13,
    e_wall = 14,
    e_pick_up = 15,
    e_deadbox = 16,
    e_box = 17,
    e_pet = 18,
};

namespace FenreVio
{
	#region c3dweapon

	public class C3DWeapon : Entity 
	{
		public C3DWeapon() { }

		/// <summary>
		/// The key is the object type's integer value, so every instance of one type shares a key.
		/// </summary>
		public override int key() { return (int)m_objType; }

		public override void PlayAnimation(string anim, float fadetime) { }

		protected override void InitCompoment() 
		{
			base.InitCompoment();
			// Set only after base setup returns, so the entity is never flagged ready before that
			// setup has run.
			m_isReady = true;
		}
	};
    #endregion

    #region C3DBackpack

    public class C3DBackpack : Entity
    {
        public C3DBackpack() { }

        public override int key() { return (int)m_objType; }

        public override void PlayAnimation(string anim, float fadetime) { }

        protected override void InitCompoment()
        {
            base.InitCompoment();
            m_isReady = true;
        }
    };
    #endregion

    #region 武器管理

    class WeaponManager
    {
        public class Weapon
        {
            public string prefabPath;
            public string mount;
			public C3DWeapon weaponEntity;
            public bool isWaitting;
        };

        /// <summary>
        /// Both slots exist from construction and are never null, but their fields stay null or
        /// false until assigned.
        /// </summary>
        public Weapon m_lWeapon = new Weapon();
        public Weapon m_rWeapon = new Weapon();
    };
    #endregion
};
