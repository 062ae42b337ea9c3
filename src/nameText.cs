/*
 * Makes its object copy the main camera's rotation each frame, falling back to CMainCamera. Start
 * calls Update so the first frame is aligned.
 */
using LuaFramework;
using UnityEngine;



public class nameText : MonoBehaviour
{
	private Transform targets;

	public nameText()
	{
	}

	private void Start()
	{
		this.Update();
	}

	private void Update()
	{
		Camera mainCam = Util.GetMainCam();
		if (mainCam != null)
		{
			base.transform.rotation = mainCam.transform.rotation;
		}
		else
		{
			if (FenreVio.CMainCamera.instance != null)
			{
				base.transform.rotation = FenreVio.CMainCamera.instance.transform.rotation;
			}
		}
	}
}
