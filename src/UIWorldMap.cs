/*
 * Pans and zooms a world map by moving MapCamera's target object and changing the map camera's
 * field of view. Each frame Update runs the touch handler. A press first raycasts the UI to decide
 * whether input belongs to the interface, a two-finger pinch zooms, and a one-finger drag past 10
 * pixels pans. After each pan or zoom a cached Lua function is called so the Lua side can refresh
 * its tracker.
 */
using LuaInterface;
using UnityEngine;


public class UIWorldMap : MonoBehaviour
{
	public bool mNeedMove = true;

	public float speed = 0.5f;

	public Vector3 BasePoint;

	public Vector3 BaseRotate;

	public float ScaleSpeed;

	public float MaxScale;

	public float MinScale;

	public Vector2 MapMinPos;

	public Vector2 MapMaxPos;

	private LayerMask mask = (LayerMask)1;

	private LayerMask mask2 = (LayerMask)288;

	private Vector2 oldPosition1 = new Vector2(0f, 0f);

	private Vector2 oldPosition2 = new Vector2(0f, 0f);

	private Vector3 mTarpos;

	private Vector3 mStartPoint;

	private Vector3 mEndPoint;

	/// <summary>
	/// Becomes true once the pointer has moved more than 10 pixels from mStartPoint, and is cleared
	/// on release.
	/// </summary>
	private bool mIsDrag;

	/// <summary>
	/// Set by CheckOnUI on each press; while it is true, dragging is ignored until the next press.
	/// </summary>
	private bool mOnui;

	private FogOfWar mFogOfWar;

	private LuaFunction func;

	private float mOldShadowDistance = 30f;

	public UIWorldMap()
	{
	}

	private void Awake()
	{
	}

	private void Start()
	{
	}

	private void OnDestroy()
	{
		if (this.func != null)
		{
			this.func.Dispose();
		}
		this.func = null;
	}

	private void OnEnable()
	{
		this.mNeedMove = true;
	}

	public void MoveTo()
	{
	}

	private void OnDisable()
	{
		this.mNeedMove = false;
	}

	private void Update()
	{
		this.DealWithTouchInput();
	}

	/// <summary>
	/// Mouse version of the touch handler: the left button drags, and a negative wheel delta widens
	/// the view.
	/// </summary>
	private void DealWithInput()
	{
		if (Input.GetMouseButtonDown(0))
		{
			this.CheckOnUI();
			this.mStartPoint = Input.mousePosition;
			this.mEndPoint = Input.mousePosition;
		}
		if (this.mOnui)
		{
			return;
		}
		if (Input.GetMouseButton(0))
		{
			if (this.mIsDrag)
			{
				this.MoveObject(this.mEndPoint, Input.mousePosition);
			}
			// The first move past the threshold pans from the press point, so the distance covered
			// under the threshold is not lost.
			if (Vector3.Distance(this.mStartPoint, Input.mousePosition) > 10f && !this.mIsDrag)
			{
				this.mIsDrag = true;
				this.MoveObject(this.mStartPoint, Input.mousePosition);
			}
			this.updateTracer();
			this.mEndPoint = Input.mousePosition;
		}
		if (Input.GetMouseButtonUp(0))
		{
			this.mEndPoint = Input.mousePosition;
			this.mIsDrag = false;
			this.updateTracer();
		}
		if (Input.GetAxis("Mouse ScrollWheel") < 0f)
		{
			this.ScaleBig();
		}
		if (Input.GetAxis("Mouse ScrollWheel") > 0f)
		{
			this.ScaleSmall();
		}
	}

	/// <summary>
	/// Widens the view only if the result stays within MaxScale. For example, with MaxScale 60 and
	/// ScaleSpeed 5, a view of 55 becomes 60, and at 60 nothing changes.
	/// </summary>
	private void ScaleBig()
	{
		if (MapCamera.instance.cmr.fieldOfView <= this.MaxScale - this.ScaleSpeed)
		{
			float f = MapCamera.instance.cmr.fieldOfView + this.ScaleSpeed;
			MapCamera.instance.SetFieldOfView(f, 0f);
			MapCamera.instance.Concentrate(true);
			this.updateTracer();
		}
	}

	/// <summary>
	/// Narrows the view only while it is strictly above MinScale + ScaleSpeed, so it always stays
	/// above MinScale.
	/// </summary>
	private void ScaleSmall()
	{
		if (MapCamera.instance.cmr.fieldOfView > this.MinScale + this.ScaleSpeed)
		{
			float f = MapCamera.instance.cmr.fieldOfView - this.ScaleSpeed;
			MapCamera.instance.SetFieldOfView(f, 0f);
			MapCamera.instance.Concentrate(true);
			this.updateTracer();
		}
	}

	private void DealWithTouchInput()
	{
		if (Input.touchCount == 1)
		{
			if (Input.GetTouch(0).phase == TouchPhase.Began)
			{
				this.CheckOnUI();
				this.mStartPoint = Input.mousePosition;
				this.mEndPoint = Input.mousePosition;
			}
		}
		// Pinch handling runs before the mOnui check, so zooming works even when the gesture began
		// over the UI.
		if (Input.touchCount > 1)
		{
			if (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved)
			{
				Vector2 position = Input.GetTouch(0).position;
				Vector2 position2 = Input.GetTouch(1).position;
				// Fingers moving closer (old distance larger than new) widen the view; moving
				// apart narrows it.
				if (this.isEnlarge(this.oldPosition1, this.oldPosition2, position, position2))
				{
					this.ScaleBig();
				}
				else
				{
					this.ScaleSmall();
				}
				this.oldPosition1 = position;
				this.oldPosition2 = position2;
			}
		}
		if (this.mOnui)
		{
			return;
		}
		if (Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Moved)
		{
			if (this.mIsDrag)
			{
				this.MoveObject(this.mEndPoint, Input.mousePosition);
			}
			if (Vector3.Distance(this.mStartPoint, Input.mousePosition) > 10f && !this.mIsDrag)
			{
				this.mIsDrag = true;
				this.MoveObject(this.mStartPoint, Input.mousePosition);
			}
			this.mEndPoint = Input.mousePosition;
			this.updateTracer();
		}
		if (Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Ended)
		{
			this.mEndPoint = Input.mousePosition;
			this.mIsDrag = false;
			this.updateTracer();
		}
	}

	private bool isEnlarge(Vector2 oP1, Vector2 oP2, Vector2 nP1, Vector2 nP2)
	{
		float num = Mathf.Sqrt((oP1.x - oP2.x) * (oP1.x - oP2.x) + (oP1.y - oP2.y) * (oP1.y - oP2.y));
		float num2 = Mathf.Sqrt((nP1.x - nP2.x) * (nP1.x - nP2.x) + (nP1.y - nP2.y) * (nP1.y - nP2.y));
		return num > num2;
	}

	private void CheckOnUI()
	{
		if (UICamera.currentCamera == null)
		{
			return;
		}
		Ray ray = UICamera.currentCamera.ScreenPointToRay(Input.mousePosition);
		RaycastHit raycastHit;
		if (Physics.Raycast(ray, out raycastHit, 1000f, this.mask2))
		{
			this.mOnui = true;
		}
		else
		{
			this.mOnui = false;
		}
	}

	private void ClickObj()
	{
		Ray ray = FenreVio.CMainCamera.instance.cmr.ScreenPointToRay(Input.mousePosition);
		RaycastHit raycastHit;
		if (Physics.Raycast(ray, out raycastHit, 1000f))
		{
			Debug.LogError(raycastHit.collider.gameObject.name);
		}
	}

	/// <summary>
	/// Both screen points get the target's screen depth, so ScreenToWorldPoint puts them on the
	/// target's plane and their difference is the pan distance.
	/// </summary>
	private void MoveObject(Vector3 from, Vector3 to)
	{
		Vector3 vector = MapCamera.instance.cmr.WorldToScreenPoint(MapCamera.instance.target.transform.position);
		to.z = vector.z;
		from.z = vector.z;
		Vector3 vector2 = MapCamera.instance.cmr.ScreenToWorldPoint(to) - MapCamera.instance.cmr.ScreenToWorldPoint(from);
		// Translate works in local space by default, so the delta is converted to the target's
		// axes, and y is dropped to keep its height.
		Vector3 vector3 = MapCamera.instance.target.transform.InverseTransformVector(vector2);
		MapCamera.instance.target.transform.Translate(new Vector3(vector3.x, 0f, vector3.z) * -this.speed);
		Vector3 position = MapCamera.instance.target.transform.position;
		// MapMinPos.y and MapMaxPos.y bound the z axis. The position is read once before these
		// checks. When it falls outside the rectangle, the same step is applied in reverse to undo
		// the move.
		if (position.x < this.MapMinPos.x || position.x > this.MapMaxPos.x || position.z < this.MapMinPos.y || position.z > this.MapMaxPos.y)
		{
			MapCamera.instance.target.transform.Translate(new Vector3(vector3.x, 0f, vector3.z) * this.speed);
		}
		if (position.z < this.MapMinPos.y || position.z > this.MapMaxPos.y)
		{
			MapCamera.instance.target.transform.Translate(new Vector3(0f, 0f, vector3.z) * this.speed);
		}
	}

	/// <summary>
	/// Looks up WorldMapPanel.UpdateTracker on the first call and reuses it afterwards.
	/// </summary>
	private void updateTracer()
	{
		if (this.func == null)
		{
			this.func = LuaClient.Instance.Lua.GetFunction("WorldMapPanel.UpdateTracker", true);
		}
		this.func.Call();
	}

	public void setTargetPos(Vector3 pos)
	{
		if (MapCamera.instance == null || MapCamera.instance.target == null)
		{
			return;
		}
		MapCamera.instance.target.transform.position = pos;
	}

	public void setTargetPosNow(Vector3 pos)
	{
		if (MapCamera.instance == null || MapCamera.instance.target == null)
		{
			return;
		}
		MapCamera.instance.setTargetPosNow(pos);
	}

	/// <summary>
	/// The FogOfWar component is enabled when first found here; later calls reuse the cached
	/// component.
	/// </summary>
	public void SetLightPos(Vector3 pos)
	{
		if (MapCamera.instance == null || MapCamera.instance.cmr == null)
		{
			return;
		}
		if (this.mFogOfWar == null)
		{
			this.mFogOfWar = MapCamera.instance.gameObject.GetComponent<FogOfWar>();
			if (this.mFogOfWar)
			{
				this.mFogOfWar.enabled = true;
			}
		}
		if (this.mFogOfWar == null)
		{
			return;
		}
		this.mFogOfWar.SetLightPos(pos);
	}

	public void SetFogofWarState(bool isOpen)
	{
		if (MapCamera.instance == null || MapCamera.instance.cmr == null)
		{
			return;
		}
		if (this.mFogOfWar == null)
		{
			this.mFogOfWar = MapCamera.instance.gameObject.GetComponent<FogOfWar>();
		}
		if (this.mFogOfWar == null)
		{
			return;
		}
		this.mFogOfWar.enabled = isOpen;
	}

	/// <summary>
	/// Returns Vector3.zero when a camera or the target is missing. For points behind the map
	/// camera (negative depth), the whole viewport vector is negated before the UI camera maps it.
	/// </summary>
	public Vector3 worldPosTolocal(Vector3 worldPos)
	{
		if (MapCamera.instance == null || MapCamera.instance.target == null || UICamera.currentCamera == null)
		{
			return Vector3.zero;
		}
		Vector3 vector = MapCamera.instance.cmr.WorldToViewportPoint(worldPos);
		if (vector.z < 0f)
		{
			vector = -vector;
		}
		return UICamera.currentCamera.ViewportToWorldPoint(vector);
	}
}
