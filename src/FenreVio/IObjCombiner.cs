/*
 * Declares a contract for switching numbered parts on a given GameObject on and off.
 */
using UnityEngine;
using UnityEngine.Rendering;

namespace FenreVio
{
    public interface IObjCombiner
	{
		void Init(GameObject obj);
		void PartOn(int idx,string prefabPath);
		void PartOff(int idx, bool bCreateLimbs);
		bool HasPart(int idx);
		bool OnLateUpdate();
		void reset();
	}
}
