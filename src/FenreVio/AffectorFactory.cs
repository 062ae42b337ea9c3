/*
 * Hands out affectors by type. It reuses pooled instances stored under the type's int value and
 * creates a new one when the pool yields none of the right class.
 */
using System;

namespace FenreVio
{
    static class AffectorFactory
    {
        static ObjArrayPool s_Pool = new ObjArrayPool(2, 50);
        
        static T Alloc<T>(AffectorType t) where T:AffectorBase, new()
        {
            T pAffector = s_Pool.alloc((Int32)t) as T;
            if (pAffector == null) pAffector = new T();
            return pAffector;
        }

        public static AffectorBase CreateAffector(AffectorType t)
        {
            switch (t)
            {
                // Only alpha is handled. Any other type returns null, which makes AllocAffect
                // fail.
                case AffectorType.alpha:
                    return Alloc<AlphaAffector>(t);
            }
            return null;
        }

        public static void Recycle(AffectorBase affector)
        {
            s_Pool.recycle(affector);
        }
    }
}
