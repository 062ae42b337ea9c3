/*
 * Keeps registered UI objects in a list sorted by layer from bottom to top, and turns that order
 * into local z positions. Each entry stores a thickness in zUnit steps, either measured from the
 * object's hierarchy or given manually. Registration puts an entry on top of its layer, and the
 * Move methods reorder the list and may change an entry's layer. RefreshZValue then rewrites the
 * local z of every live object, so each later entry sits at a smaller z and neighbours are spaced
 * by the sum of their thicknesses. Destroyed objects stay in the list but are skipped when
 * positions are assigned.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class ECUIZOrder
{
    /// <summary>
    /// Layer picks the object's group in the list. Thickness is the depth kept free on each side of
    /// the object, counted in zUnit steps of 5 local units.
    /// </summary>
    class UIData
    {
        public GameObject uiObj;
        public int layer;
        public int thickness;
        public const int zUnit = 5;
    }
	public ECUIZOrder()
	{
	}

	public bool EnableZOrderLog
	{
		get
		{
			// Always returns false, so the logging branches in this class never run.
			return false;
		}
	}

	public void RegisterUI(GameObject uiObj, int layer, bool bManualThickness, float manualThickness)
	{
        if (EnableZOrderLog)
        {
            Debug.Log("RegisterUI: " + uiObj.name);
        }
		// Registering the same object again first drops its old entry, so it is never listed
		// twice.
		int i = this.FindUI(uiObj);
		if (i >= 0)
		{
			this.m_uiList.RemoveAt(i);
		}
		float num;
		if (bManualThickness)
		{
			num = manualThickness;
			if (num > 1000f)
			{
				Debug.LogWarning("ui manualThickness too large. name = " + uiObj.name + ", thickness = " + num);
			}
		}
		else
		{
			float num2;
			float num3;
			this.CalcZRange(uiObj, out num2, out num3);
			// Takes the larger of the extents below and above the object's own z and adds 0.5.
			// Example: descendants reaching from 12 below to 7 above give 12.5, which becomes
			// ceil(12.5 / 5) = 3 units. A manual thickness of 10 becomes 2 units.
			num = Math.Max(-num2, num3) + 0.5f;
			if (num > 500f)
			{
				Debug.LogWarning("ui thickness too large. name = " + uiObj.name + ", thickness = " + num);
			}
		}
		ECUIZOrder.UIData uIData = new ECUIZOrder.UIData();
		uIData.uiObj = uiObj;
		uIData.layer = layer;
		uIData.thickness = (int)Math.Ceiling((double)(num / ECUIZOrder.UIData.zUnit));
		this.InsertUI(uIData);
		this.RefreshZValue();
	}

	public void UnregisterUI(GameObject uiObj)
	{
		for (int i = 0; i < this.m_uiList.Count; i++)
		{
			if (this.m_uiList[i].uiObj == uiObj)
			{
				// Only removes the entry; z values are not recomputed until the next refresh.
				this.m_uiList.RemoveAt(i);
				break;
			}
		}
	}

	public void MoveUIToTop(GameObject uiObjToMove)
	{
		int num = this.FindUI(uiObjToMove);
		if (num < 0)
		{
			return;
		}
		// The target is the last entry whose layer is not above this one, which is the top of its
		// own layer. The object itself always qualifies, so the target index can be lower than its
		// own only if the list is out of layer order. That case is what the throw reports.
		int num2 = this.FindLastUINotAboveLayer(this.m_uiList[num].layer);
		if (num2 < num)
		{
			throw new Exception("MoveUIToTop, indexMoveTo < indexToMove, something is wrong");
		}
		this.MoveOneElement(num, num2);
		this.RefreshZValue();
	}

	public void MoveUIToTopOfLayer(GameObject uiObjToMove, int layer)
	{
		int num = this.FindUI(uiObjToMove);
		if (num < 0)
		{
			return;
		}
		this.m_uiList[num].layer = layer;
		int num2 = this.FindLastUINotAboveLayer(layer);
		this.MoveOneElement(num, num2);
		this.RefreshZValue();
	}

	public void MoveUIToBottomOfLayer(GameObject uiObjToMove, int layer)
	{
		int num = this.FindUI(uiObjToMove);
		if (num < 0)
		{
			return;
		}
		this.m_uiList[num].layer = layer;
		int index = this.FindFirstUINotBelowLayer(layer);
		this.MoveOneElement(num, index);
		this.RefreshZValue();
	}

	public void MoveUIToTopOf(GameObject uiObjToMove, GameObject uiObjBase)
	{
		int num = this.FindUI(uiObjToMove);
		if (num < 0)
		{
			return;
		}
		int num2 = this.FindUI(uiObjBase);
		if (num2 < 0)
		{
			return;
		}
		this.m_uiList[num].layer = this.m_uiList[num2].layer;
		// When the object starts above the base, it moves to the slot right after the base. When
		// it starts below, taking it out shifts the base down one, so moving it to the base's old
		// index puts it just above the base. Example: in [A, B, C], putting A on top of C gives
		// [B, C, A], and putting C on top of A gives [A, C, B].
		if (num > num2)
		{
			this.MoveOneElement(num, num2 + 1);
		}
		else
		{
			this.MoveOneElement(num, num2);
		}
		this.RefreshZValue();
	}

	public void MoveUIToBottomOf(GameObject uiObjToMove, GameObject uiObjBase)
	{
		int num = this.FindUI(uiObjToMove);
		if (num < 0)
		{
			return;
		}
		int num2 = this.FindUI(uiObjBase);
		if (num2 < 0)
		{
			return;
		}
		this.m_uiList[num].layer = this.m_uiList[num2].layer;
		// Works the same way in the other direction: in [A, B, C], putting A below C gives [B, A,
		// C], and putting C below A gives [C, A, B].
		if (num < num2)
		{
			this.MoveOneElement(num, num2 - 1);
		}
		else
		{
			this.MoveOneElement(num, num2);
		}
		this.RefreshZValue();
	}

    private void CalcZRange(GameObject uiObj, out float min, out float max)
    {
        // Measures the z span of the object and all its descendants in its parent's space,
        // relative to the object's own local z. So min is zero or negative and max is zero or
        // positive. The object must have a parent transform.
        float z = uiObj.transform.localPosition.z;
        float a = z;
        float a2 = z;
        this.CalcZRangeInternal(uiObj.transform, uiObj.transform.parent.worldToLocalMatrix, ref a, ref a2);
        min = a - z;
        max = a2 - z;
    }

    private void CalcZRangeInternal(Transform transform, Matrix4x4 toLocalMatrix, ref float min, ref float max)
    {
        float z = toLocalMatrix.MultiplyPoint3x4(transform.position).z;
        min = Math.Min(min, z);
        max = Math.Max(max, z);
        foreach (Transform transform2 in transform)
        {
            this.CalcZRangeInternal(transform2, toLocalMatrix, ref min, ref max);
        }
    }

    private int FindLastUINotAboveLayer(int layer)
    {
        for (int i = this.m_uiList.Count - 1; i >= 0; i--)
        {
            ECUIZOrder.UIData uidata = this.m_uiList[i];
            if (uidata.layer <= layer)
            {
                return i;
            }
        }
        return -1;
    }

    private int FindFirstUINotBelowLayer(int layer)
    {
        for (int i = 0; i < this.m_uiList.Count; i++)
        {
            ECUIZOrder.UIData uidata = this.m_uiList[i];
            if (uidata.layer >= layer)
            {
                return i;
            }
        }
        return this.m_uiList.Count;
    }

	private int FindUI(GameObject uiObj)
	{
		for (int i = this.m_uiList.Count - 1; i >= 0; i--)
		{
			ECUIZOrder.UIData uidata = this.m_uiList[i];
			if (uidata.uiObj == uiObj)
			{
				return i;
			}
		}
		return -1;
	}

	private void MoveOneElement(int sourceIndex, int destIndex)
	{
		// Gives the same result as removing the source entry and inserting it at destIndex, by
		// shifting the entries in between by one. Example: [A, B, C, D] with (0, 2) becomes [B, C,
		// A, D].
		if (sourceIndex < destIndex)
		{
			ECUIZOrder.UIData value = this.m_uiList[sourceIndex];
			for (int i = sourceIndex + 1; i <= destIndex; i++)
			{
				this.m_uiList[i - 1] = this.m_uiList[i];
			}
			this.m_uiList[destIndex] = value;
		}
		else if (sourceIndex != destIndex)
		{
			ECUIZOrder.UIData value2 = this.m_uiList[sourceIndex];
			for (int j = sourceIndex - 1; j >= destIndex; j--)
			{
				this.m_uiList[j + 1] = this.m_uiList[j];
			}
			this.m_uiList[destIndex] = value2;
		}
	}

	private void InsertUI(ECUIZOrder.UIData uidata)
	{
        // Inserts just after the last entry at or below the new layer, which puts the new object
        // on top of its layer. If there is no such entry, -1 + 1 puts it at index 0.
        int num = this.FindLastUINotAboveLayer(uidata.layer);
		this.m_uiList.Insert(num + 1, uidata);
	}

	public void RefreshZValue()
	{
        if (this.EnableZOrderLog)
        {
            Debug.Log("== RefreshZValue ==");
        }
		int num = 0;
		foreach (ECUIZOrder.UIData uidata in this.m_uiList)
		{
			GameObject uiObj = uidata.uiObj;
			if (!(uiObj == null))
			{
				num += uidata.thickness;
			}
		}
		float num2 = (float)(ECUIZOrder.UIData.zUnit * num);
		int num3 = 0;
		int num4 = 0;
        StringBuilder stringBuilder = null;
        if (this.EnableZOrderLog)
        {
            stringBuilder = new StringBuilder();
        }
        foreach (ECUIZOrder.UIData uidata2 in this.m_uiList)
		{
			GameObject uiObj2 = uidata2.uiObj;
			if (!(uiObj2 == null))
			{
				// Each object's offset grows by its own thickness plus the previous object's
				// thickness, and its z is zUnit times (total minus offset). Example: thicknesses
				// [2, 3] give a total of 5 and z values of 5*(5-2) = 15 and 5*(5-5) = 0, which are
				// 15 apart. Only z is replaced; x and y stay as they were.
				num3 += uidata2.thickness + num4;
				num4 = uidata2.thickness;
				float z = uiObj2.transform.localPosition.z;
				float z2 = -((float)(num3 * ECUIZOrder.UIData.zUnit) - num2);
				uiObj2.transform.localPosition += new Vector3(0f, 0f, -z + z2);
                if (stringBuilder != null)
                {
                    stringBuilder.AppendFormat("{0}.local_z = {1}, thick = {2}\n", uiObj2, uiObj2.transform.localPosition.z, uidata2.thickness);
                }
			}
		}
        if (stringBuilder != null)
        {
            Debug.Log(stringBuilder);
        }
	}

	public string DebugInfo()
	{
		StringBuilder stringBuilder = new StringBuilder();
		foreach (ECUIZOrder.UIData uidata in this.m_uiList)
		{
			GameObject uiObj = uidata.uiObj;
			if (!(uiObj == null))
			{
				stringBuilder.AppendFormat("{0}.local_z = {1}, thick = {2}\n", uiObj, uiObj.transform.localPosition.z, uidata.thickness);
			}
		}
		return stringBuilder.ToString();
	}

	private List<ECUIZOrder.UIData> m_uiList = new List<ECUIZOrder.UIData>();
}
