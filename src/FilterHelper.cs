using System;
#if UNITY_STANDALONE || UNITY_IOS || UNITY_ANDROID || UNITY_EDITOR
using UnityEngine;
#endif
using System.Text.RegularExpressions;

public sealed class FilterHelper
{
    string[] SentiWords;
    static FilterHelper _instance;
    public static FilterHelper Instance
    {
        get
        { if (_instance == null)
            { _instance = new FilterHelper(); }
            return _instance;
        }
    }
    public void Init(string s)
    {
        s = s.Replace("\r", string.Empty).Replace("\n", string.Empty).Replace("\t", string.Empty);
        SentiWords = s.Split(',');
    }
    public string FilterString(string t)
    {
        if (SentiWords == null)
            return t;
        string ret = t;
        foreach (string w in SentiWords)
        {
            if (ret.Contains(w)&&!w.Equals(string.Empty))
            {
                int l = w.ToCharArray().Length;
                string sub = string.Empty;
                for (int i = 0; i < l; i++)
                    sub += "*";
                ret = ret.Replace(w, sub);
            }
        }
        return ret;
    }

    public bool TryFilter(string t)
    {
        if (SentiWords == null)
            return true;
        foreach (string w in SentiWords)
        {
            if (t.Contains(w) && w != string.Empty)
                return false;
        }
        return true;
    }

    public bool IsValid(string txt,string patten)
    {
        return  Regex.IsMatch(txt, patten);
    }

}
