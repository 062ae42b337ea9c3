// Stand-in for NGUI's UICamera: the event camera. Touches handed to it (currentTouch, then ProcessTouch)
// become OnPress/OnDrag/OnClick messages to the touched object; OnSelect from the selectedObject setter.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public delegate bool GetKeyStateFunc(KeyCode key);
    public delegate float GetAxisFunc(string name);
    public delegate bool GetAnyKeyFunc();
    public delegate MouseOrTouch GetMouseDelegate(int button);
    public delegate MouseOrTouch GetTouchDelegate(int id, bool createIfMissing);
    public delegate void RemoveTouchDelegate(int id);
    public delegate void OnScreenResize();
    public delegate void OnCustomInput();
    public delegate void OnSchemeChange();
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void FloatDelegate(GameObject go, float delta);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);
    public delegate void ObjectDelegate(GameObject go, GameObject obj);
    public delegate void KeyCodeDelegate(GameObject go, KeyCode key);
    public delegate void MoveDelegate(Vector2 delta);
    public delegate int GetTouchCountCallback();
    public delegate Touch GetTouchCallback(int index);

    /// <summary>A mouse button or finger: where it is, what it is over and what it pressed.</summary>
    public class MouseOrTouch
    {
        public Vector2 pos;
        public Vector2 lastPos;
        public Vector2 delta;
        public Vector2 totalDelta;
        public GameObject current;
        public GameObject pressed;
        public bool dragStarted;
    }

    public class Touch
    {
    }

    public static Camera currentCamera;
    public static int currentTouchID = -1;
    public static MouseOrTouch currentTouch = new MouseOrTouch();
    // pixels a press must move before it drags (and no longer clicks)
    public static float dragThreshold = 4f;

    public static VoidDelegate onClick;
    public static BoolDelegate onHover;
    public static BoolDelegate onPress;
    public static BoolDelegate onSelect;
    public static VectorDelegate onDrag;

    private static readonly List<UICamera> list = new List<UICamera>();
    private static GameObject mSelected;

    public Camera cachedCamera { get { return GetComponent<Camera>(); } }

    public static GameObject selectedObject
    {
        get { return mSelected; }
        set
        {
            if (mSelected == value) return;
            GameObject old = mSelected;
            mSelected = value;
            if (old != null) Raise(old, "OnSelect", false);
            if (value != null) Raise(value, "OnSelect", true);
        }
    }

    /// <summary>Sends the message to every script on go that has it.</summary>
    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go != null && go.activeInHierarchy) go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
    }

    private static void Raise(GameObject go, string funcName, object obj)
    {
        Notify(go, funcName, obj);
        switch (funcName)
        {
            case "OnHover": if (onHover != null) onHover(go, (bool)obj); break;
            case "OnPress": if (onPress != null) onPress(go, (bool)obj); break;
            case "OnSelect": if (onSelect != null) onSelect(go, (bool)obj); break;
            case "OnDrag": if (onDrag != null) onDrag(go, (Vector2)obj); break;
            case "OnClick": if (onClick != null) onClick(go); break;
        }
    }

    /// <summary>
    /// One step of currentTouch: a press on its current object, a move of its pos (a drag once past the
    /// threshold), or a release (a click when it ends on the pressed object without dragging).
    /// </summary>
    public void ProcessTouch(bool pressed, bool released)
    {
        currentCamera = cachedCamera;
        MouseOrTouch touch = currentTouch;
        if (pressed)
        {
            touch.lastPos = touch.pos;
            touch.delta = Vector2.zero;
            touch.totalDelta = Vector2.zero;
            touch.dragStarted = false;
            touch.pressed = touch.current;
            if (touch.pressed != null) Raise(touch.pressed, "OnPress", true);
            selectedObject = touch.pressed;
        }
        else if (touch.pressed != null)
        {
            touch.delta = touch.pos - touch.lastPos;
            touch.lastPos = touch.pos;
            touch.totalDelta += touch.delta;
            if (!touch.dragStarted && touch.totalDelta.magnitude > dragThreshold) touch.dragStarted = true;
            if (touch.dragStarted && touch.delta != Vector2.zero) Raise(touch.pressed, "OnDrag", touch.delta);
        }
        if (released && touch.pressed != null)
        {
            GameObject go = touch.pressed;
            touch.pressed = null;
            Raise(go, "OnPress", false);
            if (go == touch.current && !touch.dragStarted) Raise(go, "OnClick", null);
            touch.dragStarted = false;
        }
    }

    void Awake()
    {
        if (currentCamera == null) currentCamera = cachedCamera;
    }

    void OnEnable() { list.Add(this); }

    void OnDisable() { list.Remove(this); }

    void OnDestroy()
    {
        if (currentCamera == cachedCamera) currentCamera = null;
    }

    /// <summary>The enabled event cameras, for NGUITools.FindCameraForLayer.</summary>
    internal static List<UICamera> all { get { return list; } }
}
