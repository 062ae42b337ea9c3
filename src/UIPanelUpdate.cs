/*
 * Only holds inspector-assigned widgets for an update screen: a progress slider, program and
 * resource version labels with their groups, and status and progress text.
 */
using UnityEngine;

public class UIPanelUpdate : MonoBehaviour
{
    public UISlider sub_progress;
    public GameObject sub_programTextGroup;
    public UILabel sub_programLocalVersion;
    public UILabel sub_programNewestVersion;
    public GameObject sub_resourceTextGroup;
    public UILabel sub_resourceLocalVersion;
    public UILabel sub_resourceNewestVersion;
    public UILabel sub_statusText;
    public UILabel sub_progressText;
    void Start()
    {

    }
    void Update()
    {

    }
}
