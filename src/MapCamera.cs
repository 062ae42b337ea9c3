using UnityEngine;

/// <summary>
/// Camera of the world map. It follows its target from followOffset, easing there by smoothing per
/// second, and eases its field of view toward the concentrated value while concentrated, else
/// toward normalFieldOfView. setTargetPosNow moves target and camera at once.
/// </summary>
public class MapCamera : MonoBehaviour
{
    public static MapCamera instance = null;

    public GameObject target;
    public Vector3 followOffset = new Vector3(0f, 30f, -30f);
    public float normalFieldOfView = 60f;
    public float smoothing = 10f;
    public Camera cmr;
    private bool m_Concentrated;
    private float m_ConcentratedFieldOfView;
    private float m_CameraFieldChangeRate;

    void Awake()
    {
        instance = this;
        cmr = GetComponent<Camera>();
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    void LateUpdate()
    {
        if (target == null)
        {
            return;
        }
        float t = Mathf.Clamp01(smoothing * Time.deltaTime);
        transform.position = Vector3.Lerp(transform.position, target.transform.position + followOffset, t);
        // A zero rate falls back to smoothing, as with the main camera.
        float rate = m_CameraFieldChangeRate == 0 ? t : m_CameraFieldChangeRate * Time.deltaTime;
        float fov = m_Concentrated && m_ConcentratedFieldOfView != 0 ? m_ConcentratedFieldOfView : normalFieldOfView;
        cmr.fieldOfView = Mathf.Lerp(cmr.fieldOfView, fov, rate);
    }

    public void SetFieldOfView(float value, float rate)
    {
        m_ConcentratedFieldOfView = value;
        m_CameraFieldChangeRate = rate;
    }

    public void Concentrate(bool value)
    {
        m_Concentrated = value;
        m_ConcentratedFieldOfView = !value ? 0f : m_ConcentratedFieldOfView;
    }

    public void setTargetPosNow(Vector3 pos)
    {
        target.transform.position = pos;
        transform.position = pos + followOffset;
    }
}
