/*
 * Shows floating damage numbers and text through pooled label objects. Each initpool call builds
 * one pool from clones of the root's "damage" child. Pools are chosen by a 1-based type index in
 * creation order, and the Set methods tune a pool's timing, motion and tweens. Each event projects
 * a world point through the main camera and drops it if it is off screen. Otherwise it converts
 * the point to UI-camera space and inserts it into a pool, which Update advances while entries are
 * in use.
 */
using System;
using System.Collections;
using LuaFramework;
using LuaInterface;
using UnityEngine;


public class UI_damage : MonoBehaviour
{
	/// <summary>
	/// Pool n sits at index n-1, so typ 1 is the first pool created.
	/// </summary>
	private ArrayList pools = new ArrayList();

	public UI_damage()
	{
	}

	private void Awake()
	{
	}

	public void initpool(int size, Transform root)
	{
		ArrayList list = new ArrayList();
		GameObject gameObject = root.Find("damage").gameObject;
		for (int i = 0; i < size; i++)
		{
			// Clones share the template's parent so they sit in the same UI hierarchy, and they
			// start inactive at the local origin.
			GameObject gameObject2 = UnityEngine.Object.Instantiate<GameObject>(gameObject);
			gameObject2.name = i.ToString();
			gameObject2.SetActive(false);
			gameObject2.transform.parent = gameObject.transform.parent;
			gameObject2.transform.localPosition = new Vector3(0f, 0f, 0f);
			list.Add(gameObject2.transform);
		}
		LRUcache o = new LRUcache(list, size);
		pools.Add(o);
	}

	public void SetAllTime(float time, int typ = 1)
	{
		LRUcache lrucache = pools[typ - 1] as LRUcache;
		lrucache.Life = time;
	}

	public void SetMoveParams(float hs, float vs, float gs, int typ = 1)
	{
		LRUcache lrucache = pools[typ - 1] as LRUcache;
		lrucache.SetMoveParams(hs, vs, gs);
	}

	public void SetTweenScaleParams(Vector3 sStart, Vector3 sEnd, float duration, int typ = 1)
	{
		LRUcache lrucache = pools[typ - 1] as LRUcache;
		lrucache.SetTweenScaleParams(sStart, sEnd, duration);
	}

	public void SetTweenAlphaParams(float aStart, float aEnd, float duration, float delay, int typ = 1)
	{
		LRUcache lrucache = pools[typ - 1] as LRUcache;
		lrucache.SetTweenAlphaParams(aStart, aEnd, duration, delay);
	}

	private void Update()
	{
		if (pools.Count == 0)
		{
			return;
		}
		// Pools with no entries in use are skipped.
		for (int i = 1; i <= pools.Count; i++)
		{
			LRUcache lrucache = pools[i - 1] as LRUcache;
			if (lrucache != null && lrucache.Used > 0)
			{
				lrucache.update();
			}
		}
	}

	private Vector3 Screen2World(Vector3 pos)
	{
		// The z from the main-camera projection is reused as the depth for the UI camera.
		Vector3 result = UICamera.currentCamera.ScreenToWorldPoint(pos);
		return result;
	}

	public void HurtEvent(int hurt, Vector3 pos1, Vector3 scaleStart, Vector3 scaleEnd, Color color, float time, int typ = 1)
	{
		int num = hurt;
		Vector3 position = pos1;
		Camera mainCam = Util.GetMainCam();
		if (mainCam == null)
		{
			return;
		}
		// This overload projects the position with the main camera. The UI camera also has to
		// exist.
		Camera uiCam = UICamera.currentCamera;
		if (uiCam == null)
		{
			return;
		}
		Vector3 vector = mainCam.WorldToScreenPoint(position);
		// Points exactly on the screen edge pass. On a 1280x720 screen, x = 1280 is kept, while x
		// = 1281 or y = -1 drops the event.
		if (vector.x < 0f || vector.y < 0f || vector.x > Screen.width || vector.y > Screen.height)
		{
			return;
		}
		if (UICamera.currentCamera == null)
		{
			return;
		}
		Vector3 wPos = Screen2World(vector);
		this.PlayerHurtNum(num, wPos, scaleStart, scaleEnd, color, time, typ);
	}

	public void HurtEvent(int hurt, Vector3 pos1, Color color, int typ = 1)
	{
		int num = hurt;
		Vector3 position = pos1;
		Camera mainCam = Util.GetMainCam();
		if (mainCam == null)
		{
			return;
		}
		Vector3 vector = mainCam.WorldToScreenPoint(position);
		if (vector.x < 0f || vector.y < 0f || vector.x > Screen.width || vector.y > Screen.height)
		{
			return;
		}
		if (UICamera.currentCamera == null)
		{
			return;
		}
		Vector3 wPos = Screen2World(vector);
		this.PlayerHurtHum(num, wPos, color, typ);
	}

	public void textEvent(string text, Vector3 pos1, Color color, int typ = 1)
	{
		Vector3 position = pos1;
		Camera mainCam = Util.GetMainCam();
		if (mainCam == null)
		{
			return;
		}
		Camera currentCamera = UICamera.currentCamera;
		if (currentCamera == null)
		{
			return;
		}
		Vector3 vector = mainCam.WorldToScreenPoint(position);
		if (vector.x < 0f || vector.y < 0f || vector.x > Screen.width || vector.y > Screen.height)
		{
			return;
		}
		Vector3 wPos = Screen2World(vector);
		this.PlayerText(text, wPos, color, typ);
	}

	public void textEvent(string text, Vector3 pos1, Vector3 scaleStart, Vector3 scaleEnd, Color color, int typ, float time, int num = 1)
	{
		Vector3 position = pos1;
		Vector3 vector = Util.GetMainCam().WorldToScreenPoint(position);
		if (vector.x < 0f || vector.y < 0f || vector.x > Screen.width || vector.y > Screen.height)
		{
			return;
		}
		Vector3 wPos = Screen2World(vector);
		// In this overload num chooses the pool, and typ is passed on to the cache's insert.
		this.PlayerText(text, wPos, scaleStart, scaleEnd, color, typ, time, num);
	}

	private void PlayerHurtHum(int num, Vector3 wPos, Color color, int typ)
	{
		LRUcache lrucache = pools[typ - 1] as LRUcache;
		// typ must match a pool created by initpool; typ 0, or one above the pool count, indexes
		// outside the list.
		lrucache.insert(wPos, num, color);
	}

	private void PlayerHurtNum(int num, Vector3 wPos, Vector3 scaleStart, Vector3 scaleEnd, Color color, float time, int typ)
	{
		LRUcache lrucache = pools[typ - 1] as LRUcache;
		lrucache.insert(wPos, scaleStart, scaleEnd, num, color, time);
	}

	private void PlayerText(string text, Vector3 wPos, Color color, int typ)
	{
		LRUcache lrucache = pools[typ - 1] as LRUcache;
		lrucache.insert(wPos, text, color, typ);
	}

	private void PlayerText(string text, Vector3 wPos, Vector3 scaleStart, Vector3 scaleEnd, Color color, int typ, float time, int num)
	{
		LRUcache lrucache = pools[num - 1] as LRUcache;
		lrucache.insert(wPos, scaleStart, scaleEnd, text, color, typ, time);
	}
}
