/*
 * Turns space-separated KEY=VALUE strings into effect (OutLivedGFXParam) and sound
 * (OutLivedSoundParam) parameter objects. Each public Get...FromString call splits the string on
 * spaces, splits each token on '=', and passes the key and value to the matching private
 * AddValueTo... switch. That switch writes the field for a known key and ignores unknown keys. A
 * token that is not exactly one key and one value aborts the whole parse with null. A bad value
 * for a known key only logs, and parsing continues with the field's default left in place. Any
 * exception, such as one from a null input string, is logged and also yields null.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
/***********************
 * 特效专用的参数解析类
 * ******************/
    public class OutLivedGFXParam
    {
        /// <summary>
        /// Set from PATH and always stored lower-cased; stays empty when the string has no PATH
        /// key.
        /// </summary>
        public string strFilePath = string.Empty;
        public Vector3 vPos = Vector3.zero;
        public Vector3 vRot = Vector3.zero;
        /// <summary>
        /// Value from TIME; AnimSetDisplayer.GetLongestTime adds it to the entry's start time to
        /// find when the set ends.
        /// </summary>
        public float length;
        /// <summary>
        /// Set true whenever a LINK key is present; its value is never read, so LINK=0 also sets
        /// it.
        /// </summary>
        public bool isLink;
        /// <summary>
        /// Set true whenever a TARGETPOS key is present, whatever its value.
        /// </summary>
        public bool bSkillTargetPos;
        public int eventType;
        public bool isStatic;
        public int tag;
        /// <summary>
        /// Set only by INF=1; AnimSetDisplayer.GetLongestTime returns -1 for a set containing such
        /// an effect.
        /// </summary>
        public bool inf;
        /// <summary>
        /// From ENDTICK; the first positive value GetLongestTime meets becomes the set's total
        /// time, overriding the computed maximum.
        /// </summary>
        public float endTick;
        /// <summary>
        /// Filled from HH with every '#' turned into a space, because a real space would already
        /// have split the token.
        /// </summary>
        public string parentName = string.Empty;
        /// <summary>
        /// Stays true unless END parses to exactly 0; END=1 or END=5 leave it true.
        /// </summary>
        public bool bAnmScope = true;
        /// <summary>
        /// Cleared only by ROTATE=0; any other value, including one that does not parse, leaves it
        /// true.
        /// </summary>
        public bool rotate = true;
        /// <summary>
        /// limitLifeFlag becomes true, together with limitLife, only when LIMITLIFE parses to a
        /// value above zero; zero or negative values keep both defaults.
        /// </summary>
        public bool limitLifeFlag = false;
        public float limitLife = 0;

    }

    public class OutLivedSoundParam
    {
        public string strFilePath = string.Empty;
        public Vector3 vPos = Vector3.zero;
        /// <summary>
        /// The default of 1.0 is kept when VOL is missing or does not parse.
        /// </summary>
        public float volume = 1.0f;
        public bool isFollow = false;
        public bool autoDestroy = true;
        public float endTick;
        /// <summary>
        /// Only SOUNDTYPE=2 changes this; any other number, or text, keeps 1.
        /// </summary>
        public int sound_type = 1;	//1：普通音效；2：UI音效
    }
public static class AnimDeserializea  {
    private static Dictionary<string, int> idc;
    /// <summary>
    /// Example: "PATH=FX/Hit POS=0,1,0 LINK=1" gives strFilePath "fx/hit", vPos (0,1,0) and isLink
    /// true, with every other field at its default.
    /// </summary>
    public static OutLivedGFXParam GetGFXParamFromString(string strGfxParam)
    {
        try
        {
            OutLivedGFXParam gfxParam = new OutLivedGFXParam();
            // Consecutive or trailing spaces produce empty tokens, which contain no '=' and so
            // make the whole call return null.
            string[] strParams = strGfxParam.Split(' ');
            foreach (string strSplit in strParams)
            {
                string[] keyvalue = strSplit.Split('=');
                // A value that itself contains '=' splits into three parts and also ends the parse
                // with null.
                if (keyvalue.Length == 2)
                {
                    // A false result only logs the whole string; the loop keeps going, and the
                    // partly filled object is still returned.
                    if (!AddValueToGfxParam(ref gfxParam, keyvalue[0], keyvalue[1]))
                        Debug.Log("Failed to Parse GFXParam," + strGfxParam);
                }
                else
                {
                    Debug.Log("Failed to Parse GFXParam," + strGfxParam);
                    return null;
                }
            }

            return gfxParam;
        }
        catch (Exception e)
        {
            // Reached on exceptions, for example a null strGfxParam failing in Split; the message
            // is logged and null is returned.
            Debug.Log(e.Message);
        }
        return null;
    }
    
    /// <summary>
    /// Uses the same token rules as GetGFXParamFromString, applied to the sound keys.
    /// </summary>
    public static OutLivedSoundParam GetSoundParamFromString(string strSoundParam)
    {
        try
        {
            OutLivedSoundParam soundParam = new OutLivedSoundParam();
            string[] strParams = strSoundParam.Split(' ');
           
            foreach (string strSplit in strParams)
            {
                string[] keyvalue = strSplit.Split('=');
                if (keyvalue.Length == 2)
                {
                    if (!AddValueToSoundParam(ref soundParam, keyvalue[0], keyvalue[1]))
                        Debug.Log("Failed to Parse SounfParam," + strSoundParam);
                }
                else
                {
                    Debug.Log("Failed to Parse SounfParam," + strSoundParam);
                    return null;
                }
            }
            return soundParam;
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }
        return null;
    }

    /// <summary>
    /// Returns false only for a POS or ROT that is not three comma-separated parts, or for an
    /// unparseable TIME, EVENTTYPE, END, STATIC or TAG. Unknown keys and other bad values return
    /// true. Keys are matched case-sensitively.
    /// </summary>
    private static bool AddValueToGfxParam(ref OutLivedGFXParam param, string strKey, string strValue)
    {
        //Read PATH
        switch (strKey)
        {
            case "PATH":
                param.strFilePath = strValue.ToLower();
                break;
            case "HH":
                string skillBone = strValue.Replace("#", " ");
                param.parentName = skillBone;
                break;
            case "POS":
                //read Pos
                string[] strPos = strValue.Split(',');

                // Three parts that do not all parse as floats leave vPos unchanged and still
                // return true; only a wrong part count, such as "POS=1,2", counts as a failure.
                if (strPos.Length == 3)
                {
                    float p3;
                    float p4;
                    float p5;
                    if (float.TryParse(strPos[0], out p3) && float.TryParse(strPos[1], out p4) && float.TryParse(strPos[2], out p5))
                    {
                        param.vPos = new Vector3(p3, p4, p5);
                    }
                }
                else
                {
                    Debug.Log("Failed to Parse gfx pos");
                    return false;
                }

                break;
            case "ROT":
                //read Rot
                string[] strRot = strValue.Split(',');

                if (strRot.Length == 3)
                {
                    float p3;
                    float p4;
                    float p5;
                    if (float.TryParse(strRot[0], out p3) && float.TryParse(strRot[1], out p4) && float.TryParse(strRot[2], out p5))
                    {
                        param.vRot = new Vector3(p3, p4, p5);
                    }
                }
                else
                {
                    Debug.Log("Failed to Parse gfx Rot");
                    return false;
                }
                break;
            case "TIME":
                {
                    //read delete time
                    float p = 0;

                    if (float.TryParse(strValue, out p))
                    {
                        param.length = p;
                    }
                    else
                    {
                        Debug.Log("Failed to read gfx Time");
                        return false;
                    }
                    break; 
                }

            case "LINK":
                param.isLink = true;
                break;
            case "TARGETPOS":
                param.bSkillTargetPos = true;
                break;
            case "EVENTTYPE":
                int nEventType;
                if (int.TryParse(strValue, out nEventType))
                {
                    param.eventType = nEventType;
                }
                else
                {
                    Debug.Log("Failed to read gfx eventType");
                    return false;
                }
                break;
            case "END":
                int bEnd;
                if (int.TryParse(strValue, out bEnd))
                {
                    if (bEnd == 0)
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
            case "STATIC":
                int isStatic;
                if (int.TryParse(strValue, out isStatic))
                {
                    if (isStatic == 1)
                    {
                        param.isStatic = true;
                    }
                }
                else
                {
                    Debug.Log("Failed to read gfx static");
                    return false;
                }
                break;
            case "TAG":
                int nTag;
                if (int.TryParse(strValue, out nTag))
                {
                    param.tag = nTag;
                }
                else
                {
                    Debug.Log("Failed to read gfx tag");
                    return false;
                }
                break;
            // INF, ENDTICK, ROTATE and LIMITLIFE ignore values that do not parse instead of
            // failing.
            case "INF":
                int nInf;
                if (int.TryParse(strValue, out nInf) && nInf == 1)
                {
                    param.inf = true;
                }
                break;
            case "ENDTICK":
                {
                    float endTick = 0;
                    if (float.TryParse(strValue, out endTick))
                    {
                        param.endTick = endTick;
                    }
                    break; 
                }
            case "ROTATE":
                int nRotate;
                if (int.TryParse(strValue, out nRotate) && nRotate == 0)
                {
                    param.rotate = false;
                }
                break;
            case "LIMITLIFE":
                float limitLife;
                if (float.TryParse(strValue, out limitLife) && limitLife > 0)
                {
                    param.limitLifeFlag = true;
                    param.limitLife = limitLife;
                }
                break;
            default:
                break;
        }

        return true;
    }

    /// <summary>
    /// Only a POS without exactly three parts returns false here. VOL, FOLLOW, ENDTICK and
    /// SOUNDTYPE quietly keep their defaults on bad input.
    /// </summary>
    private static bool AddValueToSoundParam(ref OutLivedSoundParam param, string strKey, string strValue)
    {
        //Read PATH
        switch (strKey)
        {
            case "PATH":
                param.strFilePath = strValue.ToLower();
                break;
            case "VOL":
                float vol;
                if (float.TryParse(strValue, out vol))
                {
                    param.volume = vol;
                }
                break;
            case "FOLLOW":
                int follow;
                // Only FOLLOW=1 turns following on; 0, other numbers or text leave it false.
                if (int.TryParse(strValue, out follow) && follow == 1)
                {
                    param.isFollow = true;
                }
                break;
            case "POS":
                //read Pos
                string[] strPos = strValue.Split(',');

                if (strPos.Length == 3)
                {
                    float p3;
                    float p4;
                    float p5;
                    if (float.TryParse(strPos[0], out p3) && float.TryParse(strPos[1], out p4) && float.TryParse(strPos[2], out p5))
                    {
                        param.vPos = new Vector3(p3, p4, p5);
                    }
                }
                else
                {
                    Debug.Log("Failed to Parse Audio pos");
                    return false;
                }

                break;
            case "ENDTICK":
                float endTick = 0;
                if (float.TryParse(strValue, out endTick))
                {
                    param.endTick = endTick;
                }
                break;
            case "SOUNDTYPE":
                int sound_type = 1;
                if (int.TryParse(strValue, out sound_type) && sound_type == 2)
                {
                    param.sound_type = 2;
                }
                break;
            default:
                break;
        }

        return true;
    }
}
