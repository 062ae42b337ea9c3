/*
 * Plays effects and sounds for an animated model from text parameters and can keep the spawned
 * effects attached to points on the model. PlayGfx turns a parameter string into an effect
 * instance stored at slot Index of gfxObjs, then records that instance's attach point and
 * parameters in two dictionaries. Index advances by one per played effect and is rewound by the S
 * key or by ClearDic. With SimRun on, LateUpdate re-poses every non-static effect from those
 * dictionaries. ECMAnimationEventParse turns space-separated KEY=VALUE strings into ECMGFXParam or
 * ECMSoundParam.
 */
using UnityEngine;
using System.Collections.Generic;

//模型动画事件执行器
public class ECMAnimationEvent : MonoBehaviour
{   
    public bool SimRun = false;
    /// <summary>
    /// Slot used by the next PlayGfx call. An existing slot is reused rather than re-instantiated,
    /// so replaying from 0 recycles the same instances in the same order.
    /// </summary>
    private int index = 0;
    public int Index
    {
        get { return index; }
        set { index = value; }
    }

    List<GameObject> gfxObjs = new List<GameObject>();
    Dictionary<GameObject, Transform> points = new Dictionary<GameObject, Transform>();
    Dictionary<GameObject, OutLivedGFXParam> gfxParams = new Dictionary<GameObject, OutLivedGFXParam>();
    void OnGUI()
    {
        // S rewinds Index and restarts the animation, so the following PlayGfx calls reuse
        // existing slots.
        if (Input.GetKeyDown(KeyCode.S))
        {
            Debug.Log(gameObject.name+" "+Index);
            Index = 0;
            gameObject.GetComponent<Animation>().Stop();
            gameObject.GetComponent<Animation>().Play();
        }
    }

	void Awake () 
	{
        // With no EditorAnimSet-tagged object, GfxEditorEntry is added to the object named
        // Directional Light. If there is no such object, only this component is removed, not its
        // GameObject.
        if(GameObject.FindWithTag("EditorAnimSet") == null)
        {
            GameObject go = GameObject.Find("Directional Light");
            if (go == null) 
            {
                Destroy(this);
            }
            else
            {
                go.AddComponent<GfxEditorEntry>();
            }
        }
	}

	void Start () {
		gameObject.tag = "Player";
	}

    /// <summary>
    /// Picks an attach point in steps, each able to override the one before. First the model root
    /// if LINK is set, then a weapon subtree for the two extra tags, then the child named
    /// parentName within that subtree. The root is the final fallback. A string that fails to parse
    /// only logs and leaves Index unchanged.
    /// </summary>
    public void PlayGfx(string strGfxParam)
    {
        OutLivedGFXParam param = AnimDeserializea.GetGFXParamFromString(strGfxParam);
       if(param != null )
        {
            Transform point = null;
            Transform parentObj = gameObject.transform;

            if (param.isLink)
            {
                point = gameObject.transform;
            }

            if (param.tag == CHAR_EQUIP_ATTACH_POINT.HH_EXTRA)
            {
                if (param.parentName != string.Empty)
                {
                    Transform[] weaponls = gameObject.GetComponentsInChildren<Transform>();
                    for (int i = 0; i < weaponls.Length; i++)
                    {
                        // Takes the first weapon node whose parent's name lacks weapon, skipping a
                        // weapon node nested under a weapon-named parent.
                        if (weaponls[i].name == "weapon" && !weaponls[i].parent.name.Contains("weapon"))
                        {
                            parentObj = weaponls[i];
                            break;
                        }
                    }
                }

            }
            else if (param.tag == CHAR_EQUIP_ATTACH_POINT.HH_EXTRA_2)
            {
                if (param.parentName != string.Empty)
                {
                    Transform[] weaponls = gameObject.GetComponentsInChildren<Transform>();
                    for (int i = 0; i < weaponls.Length; i++)
                    {
                        if (weaponls[i].name == "weapon02" && !weaponls[i].parent.name.Contains("weapon"))
                        {
                            parentObj = weaponls[i];
                            break;
                        }
                    }
                }
            }

            if (param.parentName != string.Empty)
            {
                // The result includes parentObj itself but skips inactive children by default, so
                // a disabled attach point is never matched.
                Transform[] collums = parentObj.GetComponentsInChildren<Transform>();
                foreach (Transform cmp in collums)
                {
                    if (cmp.gameObject.name == param.parentName)
                    {
                        point = cmp;
                        break;
                    }
                }
            }
                          
            // With no LINK and no name found, the effect is placed at the model root, as with LINK.
            if (point == null)
            {
                point = gameObject.transform;
            }

            // When Index equals Count a new slot is added: with two instances and Index 2, a third
            // is created and named with suffix 3.
            if (gfxObjs.Count < (Index + 1))
            {
                // The prefab itself is posed first, so the clone starts at the point, moved by
                // vPos and turned by vRot in the point's local axes.
                GameObject _goTemplate = Resources.Load(param.strFilePath) as GameObject;
                _goTemplate.transform.position = point.position;
                _goTemplate.transform.rotation = point.rotation;

                _goTemplate.transform.Translate(param.vPos);
                _goTemplate.transform.Rotate(param.vRot);
                                
               GameObject go = Instantiate(_goTemplate) as GameObject;
               // Instantiate names the clone Name(Clone), so slot 0 becomes Name(Clone)1.
               go.name += (Index + 1).ToString();
               gfxObjs.Add(go);
            }
            else
            {
                // Toggling active restarts the existing instance through OnDisable and OnEnable.
                // Its transform is not refreshed here, only in LateUpdate when SimRun is set.
                if (gfxObjs[Index] != null)
                {
                    gfxObjs[Index].SetActive(false);
                    gfxObjs[Index].SetActive(true);
                }
                else if (gfxObjs[Index] == null)
                {
                   GameObject _goTemplate = Resources.Load(param.strFilePath) as GameObject;					
                      _goTemplate.transform.position = point.position;
                      _goTemplate.transform.rotation = point.rotation;

                      _goTemplate.transform.Translate(param.vPos);
                      _goTemplate.transform.Rotate(param.vRot);

                      GameObject go = Instantiate(_goTemplate) as GameObject;
                      go.name += (Index + 1).ToString();
                      gfxObjs[Index] = go; 
                      
                }  
            }

            // A refilled slot holds a new object and gets fresh entries; the destroyed key stays
            // in both dictionaries.
            if (!points.ContainsKey(gfxObjs[index]))
            {
                points.Add(gfxObjs[index], point);
            }
            if (!gfxParams.ContainsKey(gfxObjs[index]))
            {
                gfxParams.Add(gfxObjs[index], param);
            }

            Index++;
        }
       else
       {
          Debug.Log("To Play a GFX : " + strGfxParam);
       }
    }

    public void PlaySound(string strSoundParam)
    {
        OutLivedSoundParam param = AnimDeserializea.GetSoundParamFromString(strSoundParam);
        if(param != null )
        {
            AudioManager.Instance.Play3DSound(param.strFilePath, param.vPos, 10.0f);
        }
        else
        {
          Debug.Log("To Play a Sound :" + strSoundParam);
        }
        
    }
	
    public void ClearDic()
    {
        // DestroyImmediate removes the instances at once, outside play mode too, before the lists
        // are emptied and the slot counter rewound.
        for (int i = 0; i < gfxObjs.Count; i++)
        {
            DestroyImmediate(gfxObjs[i]);
        }
        gfxObjs.Clear();
        points.Clear();
        gfxParams.Clear();
        index = 0;
    }

   

    /// <summary>
    /// LateUpdate runs after animation has posed the bones for this frame, so effects follow the
    /// current pose. Each effect is set to its point, moved by vPos in local axes, and turned by
    /// vRot only when its rotate flag is false.
    /// </summary>
    void LateUpdate() 
    {
        if (!SimRun) return;
        foreach(var key in points)
        {         
          // Keys of destroyed instances remain and compare equal to null.
          if (key.Key == null) continue;
          if ( gfxParams[key.Key] != null && !gfxParams[key.Key].isStatic)
          {
             key.Key.transform.position = key.Value.position; 
             key.Key.transform.rotation = key.Value.rotation;

             key.Key.transform.Translate(gfxParams[key.Key].vPos);
             if (!gfxParams[key.Key].rotate)
             {
                 key.Key.transform.Rotate(gfxParams[key.Key].vRot);
             }
          }
        }
    }

    public void PlayAudio(string audioclipName)
    {
         
    }

    public void PlayGhost()
    {
    }
}

/// <summary>
/// A key missing from the parsed string leaves the default shown here, such as length 1.
/// </summary>
public class ECMGFXParam
{
    public string strFilePath=string.Empty;
	public Transform parentTransform;
    public Vector3 vPos = Vector3.zero;
    public Vector3 vRot = Vector3.zero;
	public float length = 1.0f;
    public bool isLink = false;
    /// <summary>
    /// Only END=0 clears this; any other integer keeps it true.
    /// </summary>
    public bool bAnmScope = true;
    public bool bSkillTargetPos = false;
    public int eventType = 0;
}

public class ECMSoundParam
{
    public string strFilePath = string.Empty;
    public Vector3 vPos = Vector3.zero;
    public float volume = 1.0f;
    public bool autoDestroy = true;
}

public class ECMAnimationEventParse
{
    /// <summary>
    /// Splits the string on single spaces, then splits each token on '='. A token without exactly
    /// one '=' is skipped, so flags need a value (LINK=1) and values cannot contain spaces, which
    /// is why HH uses # for a space. Example: PATH=fx/hit HH=Arm#R POS=0,1,0 LINK=1 gives path
    /// fx/hit, parent Arm R, vPos (0,1,0) and isLink true. A failed key only logs; later tokens
    /// still apply, and a repeated key keeps its last value.
    /// </summary>
    public static ECMGFXParam GetGFXParamFromString(string strGfxParam,GameObject go)
    {
        ECMGFXParam param = new ECMGFXParam();
        string[] temp = strGfxParam.Split(' ');
        foreach (string element in temp)
        {
            string[] fina = element.Split('=');
            if (fina.Length == 2)
            {
				if(!AddValueToGfxParam(ref param,fina[0],fina[1],go))
				{
					Debug.Log("Failed to Parse GFXParam");
				}
            }
			else
			{
	
			}
        }
		// This runs after all tokens, so a failed HH lookup still ends with the model root.
		if(param.parentTransform==null)
		{
			param.parentTransform = go.transform;
		}
        return param;
    }
  
    public static ECMSoundParam GetSoundParamFromString(string strSoundParam)
    {
        ECMSoundParam param = new ECMSoundParam();
        string[] temp = strSoundParam.Split(' ');
        foreach (string element in temp)
        {
            string[] fina = element.Split('=');
            if (fina.Length == 2)
            {
                if (!AddValueToSoundParam(ref param, fina[0], fina[1]))
                {
                    Debug.Log("Failed to Parse SounfParam");
                }
            }
            else
            {

            }
        }

        return param;
    }

    static Dictionary<string, int> ifc;

    /// <summary>
    /// Keys are case-sensitive; unknown keys are ignored and still return true.
    /// </summary>
    private static bool AddValueToGfxParam(ref ECMGFXParam param, string strKey, string strValue,GameObject go)
    {
		switch(strKey)
		{
		case "PATH":
			param.strFilePath = strValue;
			break;
		case "HH":
            string findName = strValue.Replace("#", " ");
            param.parentTransform = FindInChildByName(findName, go.transform);
			if(param.parentTransform==null)
			{
				Debug.Log("HH Not Found:"+strValue);
			}
			break;
		case "POS":
			string[] posInfo = strValue.Split(',');
			// POS needs exactly three comma-separated parts. POS=1,2 returns false, while
			// POS=1,x,3 returns true with vPos unchanged. float.TryParse follows the current
			// culture's number format.
			if(posInfo.Length==3)
			{
				float x,y,z;
				if(float.TryParse(posInfo[0],out x)&&float.TryParse(posInfo[1],out y)&&float.TryParse(posInfo[2],out z))
				{
					param.vPos = new Vector3(x,y,z);
				}
				break;
			}
			else
			{
				Debug.Log("Failed to Parse gfx pos");
				return false;
			}
			
		case "ROT":
			string[] rotInfo = strValue.Split(',');
			if(rotInfo.Length==3)
			{
				float x,y,z;
				if(float.TryParse(rotInfo[0],out x)&&float.TryParse(rotInfo[1],out y)&&float.TryParse(rotInfo[2],out z))
				{
					param.vRot = new Vector3(x,y,z);
				}
				break;
			}
			else
			{
				Debug.Log("Failed to Parse gfx Rot");
				return false;
			}
		case "TIME":
			float length;
			if(float.TryParse(strValue,out length))
			{
				param.length = length;
			}
			else
			{
				Debug.Log("Failed to read gfx Time");
				return false;
			}
			break;
        case "LINK":
            param.isLink = true;
            break;
        case "TARGETPOS":
            param.bSkillTargetPos = true;
            break;
        case "EVENTTYPE":            
            int _eventType;
            if (int.TryParse(strValue, out _eventType))
            {
                param.eventType = _eventType;
            }
            else
            {
                Debug.Log("Failed to read gfx eventType");
                return false;
            }
            break;
        case "END":
            int _l;
            if (int.TryParse(strValue, out _l))
            {
                if (_l == 0)
                {
                    param.bAnmScope = false;
                }
            }
            else
            {
                Debug.Log("Failed to read gfx Time");
                return false;
            }
            break;
		default:
			break;
		}
		return true;
    }

    private static bool AddValueToSoundParam(ref ECMSoundParam param, string strKey, string strValue)
    {
        switch (strKey)
        {
            case "PATH":
                param.strFilePath = strValue;
                break;
            case "VOL":
                float vol;
                // An unparseable VOL leaves volume at 1 and still returns true.
                if (float.TryParse(strValue, out vol))
                {
                    param.volume = vol;
                }
                break;
            case "POS":
                string[] posInfo = strValue.Split(',');
                if (posInfo.Length == 3)
                {
                    float x, y, z;
                    if (float.TryParse(posInfo[0], out x) && float.TryParse(posInfo[1], out y) && float.TryParse(posInfo[2], out z))
                    {
                        param.vPos = new Vector3(x, y, z);
                    }
                    break;
                }
                else
                {
                    Debug.Log("Failed to Parse Audio pos");
                    return false;
                }
            default:
                break;
        }
        return true;
    }

    private static Transform FindInChildByName(string name, Transform root)
    {
        // Returns the first exact, case-sensitive name match, with root checked first and inactive
        // children skipped, or null if there is none.
        Transform[] children = root.GetComponentsInChildren<Transform>();
        foreach (Transform child in children)
        {
            if (string.Equals(name, child.name))
            {
                return child;
            }
        }
        return null;
    }
   
}
