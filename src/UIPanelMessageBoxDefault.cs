/*
 * A message box panel with three prebuilt button groups, found by child name in Awake. Callers
 * turn on one group, set the hint text and set optional yes and no handlers. OnYES and OnNO run
 * their handler, and then every button path destroys the panel; OnCANCEL runs no handler.
 */
using UnityEngine;

public class UIPanelMessageBoxDefault : MonoBehaviour
{
    public UILabel HintLabel;
    public delegate void EventHandle();
    private GameObject mb_yes;
    private GameObject mb_yesno;
    private GameObject mb_yescancel;

    private EventHandle eventYes;
    private EventHandle eventNo;

    void Start()
    {

    }
    void Awake()
    {
        mb_yes = transform.Find("MB_YES").gameObject;
        mb_yesno = transform.Find("MB_YESNO").gameObject;
        mb_yescancel = transform.Find("MB_YESCANCEL").gameObject;
    }

    void Update()
    {

    }

    public void EnabelYes()
    {
        mb_yes.SetActive(true);
    }

    public void EnabelYesNO()
    {
        mb_yesno.SetActive(true);
    }

    public void EnableYesCancle()
    {
        mb_yescancel.SetActive(true);
    }

    public void OnYES()
    {
        if (eventYes != null)
        {
            eventYes();
        }
        OnClose();
    }

    public void OnNO()
    {
        if (eventNo != null)
        {
            eventNo();
        }
        OnClose();
    }

    public void OnCANCEL()
    {
        OnClose();
    }

    public void OnClose()
    {
        // Destroying this object is what ends the wait in UpdateMessageBox.Pop.
        GameObject.Destroy(gameObject);
    }

    public void SetHint(string str)
    {
        HintLabel.text = str;
    }

    public void SetYesHandle(EventHandle yes)
    {
        eventYes = yes;
    }

    public void SetNoHandle(EventHandle no)
    {
        eventNo = no;
    }
}
