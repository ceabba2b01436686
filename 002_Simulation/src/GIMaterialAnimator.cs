/*
 * When test is set, refreshes the interior renderer's GI material once, then clears the flag.
 */
using UnityEngine;

public class GIMaterialAnimator : MonoBehaviour {

	public GameObject interior;
	public bool test;
	
	void Start () 
	{
	}
	
	void Update ()
	{
		if (test) 
		{
			DynamicGI.UpdateMaterials(interior.GetComponent<Renderer>());
		}
		test = false;
	}
}
