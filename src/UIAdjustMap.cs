/*
 * Keeps a UI element over a point on the map. Each frame worldPos is projected through the map
 * camera to viewport coordinates and then back into world space through the UI camera, and the
 * element is moved there when flag is set. The viewport depth gives a scale of 1 - z/25, clamped
 * to 0.15–1, which is applied when updateScale is set. When needUpdateScale is set, scale crossing
 * 0.47 in the direction given by scaleFlag calls the Lua function WorldMapPanel.setFarPoint with
 * this object's name and true or false. scaleFlag is only read here.
 */
using UnityEngine;
using LuaInterface;
public class UIAdjustMap : MonoBehaviour {
    public Vector3 worldPos;
    /// <summary>
    /// The Lua function is looked up on first use, cached, and disposed in OnDestroy.
    /// </summary>
    LuaFunction func;
    public bool flag = true;
    public bool scaleFlag = true;
    public bool needUpdateScale = true;
    public bool updateScale = true;
	void Awake () {
	    
	}
	void Start () 
    {
	}
    void OnDestroy()
    {
        if (func != null)
        {
            func.Dispose();
        }
        func = null;
    }
	// Update is called once per frame
	void Update () 
    {
        if (UICamera.currentCamera == null || MapCamera.instance == null)
        {
            return;
        }
        Vector3 _pos = MapCamera.instance.cmr.WorldToViewportPoint(worldPos);

        // A point behind the map camera has negative depth. The whole vector is negated, which
        // makes the depth positive and also mirrors x and y.
        if (_pos.z < 0)
        {
            _pos = -_pos;
        }

        // Example: depth 10 gives 0.6, depth 20 gives 0.2, and any depth of 21.25 or more clamps
        // to 0.15.
        float scale = Mathf.Clamp(1 - _pos.z / 25f, 0.15f, 1);
       
        // The viewport z is reused as the distance from the UI camera.
        _pos = UICamera.currentCamera.ViewportToWorldPoint(_pos);
        if (flag)
        {
            transform.position = _pos;
        }
        if (needUpdateScale)
        {
            if (scale < 0.47f)
            {
                if (scaleFlag)
                {

                    if (func == null)
                    {
                        func = LuaClient.Instance.Lua.GetFunction("WorldMapPanel.setFarPoint", true);
                    }
                    func.Call<string, bool>(transform.name, true);
                }
            }
            else
            {
                if (!scaleFlag)
                {
                    if (func == null)
                    {
                        func = LuaClient.Instance.Lua.GetFunction("WorldMapPanel.setFarPoint", true);
                    }
                    func.Call<string, bool>(transform.name, false);
                }
            }
        }
        if (updateScale)
        {
            transform.localScale = Vector3.one*scale;
        }  
	}
}
