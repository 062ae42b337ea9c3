// Stand-in for NGUI's UIButtonMessage: a click on its object sends functionName to the target.
using UnityEngine;

public class UIButtonMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName;

    void OnClick()
    {
        target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
    }
}
