/*
 * Swaps a renderer between its own material and cloakMat every timedelay seconds, while Update
 * moves the shader's _DissolveAmount by one unit per second, clamped to -speed or +speed.
 */
using UnityEngine;
using System.Collections;

public class cloaktest : MonoBehaviour {
	public Material cloakMat;
	public Material currentMat;
	public Renderer rend;
	private float dissolve = 0.6f;
	public float speed = 0.3f;
	public bool cloaking = true;
	public int timedelay = 5;
	// Use this for initialization
	void Awake () 
	{
		Debug.Log ("Start");
		rend = GetComponent<Renderer> ();
		currentMat = rend.material;
		StartCoroutine ("Wait");
	}
	
	// Update is called once per frame
	void Update () 
	{
		rend.material.SetFloat ("_DissolveAmount",dissolve);
		if (cloaking)
		{
			dissolve -= Time.deltaTime;
		
			if(dissolve<-speed)
			{
				dissolve=-speed;
			}
		}
		else
		{
			dissolve += Time.deltaTime;

			if(dissolve>speed)
			{
				dissolve=speed;
			}
		}

	}

	IEnumerator Wait()
	{
		yield return new WaitForSeconds(timedelay);
		Debug.Log ("Start2");
		if (rend.material == currentMat)
		{
			rend.material = cloakMat;
			// Starting at +speed means the fall to -speed takes 2*speed seconds, for example 0.3
			// down to -0.3 in 0.6 s.
			dissolve = speed;
			cloaking = true;
		}
		else
		{
			cloaking = false;

			// Gives Update that same 2*speed span to raise dissolve back up before currentMat
			// returns.
			yield return new WaitForSeconds(speed*2);
			rend.material=currentMat;
		}

		StartCoroutine ("Wait");


	}
}
