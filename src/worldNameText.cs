/*
 * Keeps its object rotated like the map camera, from Start onward.
 */
using UnityEngine;



public class worldNameText : MonoBehaviour
{
	public worldNameText()
	{
	}

	private void Start()
	{
		this.Update();
	}

	private void Update()
	{
		if (MapCamera.instance != null)
		{
			base.transform.rotation = MapCamera.instance.transform.rotation;
		}
	}
}
