/*
 * Lazily created single instance that hands out AnimSetDisplayer objects from a pool, giving each
 * a fresh id and marking it live with IsCached false. RecycleDisplayer returns both the id and the
 * object for reuse, so a stored id may later refer to a different displayer.
 */
using FenreVio.AnimTimer;

namespace FenreVio.AnimSet
{
    public class AnimSetDisplayerManager
    {
        private static AnimSetDisplayerManager _mInstance;

        public static AnimSetDisplayerManager Instance
        {
            get { return _mInstance ?? (_mInstance = new AnimSetDisplayerManager()); }
        }

        private readonly StackObjPool _mDisplayerPool = new StackObjPool(100);
        private readonly IDAllocer_Int32 _mDisplayerIdAllocer = new IDAllocer_Int32(1);

        public AnimSetDisplayer AllocDisplayer()
        {
            AnimSetDisplayer displayer = (_mDisplayerPool.alloc() as AnimSetDisplayer) ?? new AnimSetDisplayer();
            displayer.id = _mDisplayerIdAllocer.AllocID();
            displayer.IsCached = false;
            return displayer;
        }

        public void RecycleDisplayer(AnimSetDisplayer ad)
        {
            _mDisplayerIdAllocer.Collect(ad.id);
            _mDisplayerPool.recycle(ad);
        }
    }

}
