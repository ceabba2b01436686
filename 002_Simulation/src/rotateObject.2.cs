/*
 * Spins the object every frame at speed degrees per second about each chosen local axis, using a
 * coroutine started on enable.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class rotateObject : MonoBehaviour 
{
	public bool rotateX;
	public bool rotateY;
	public bool rotateZ;
	
	public float speed;

	private Vector3 rotationVector;


	void OnEnable()
	{
		// Reset before summing so that enabling again does not stack axes; for example, X and Z
		// give (1,0,1).
		rotationVector = Vector3.zero;

		if (rotateX)
		{
			rotationVector += new Vector3(1f,0f,0f);
		}

		if (rotateY)
		{
			rotationVector += new Vector3(0f,1f,0f);
		}

		if (rotateZ)
		{
			rotationVector += new Vector3(0f,0f,1f);
		}

		StartCoroutine (RotateObject ());
	}

	void OnDisable()
	{
		StopAllCoroutines ();
	}
	
	IEnumerator RotateObject()
	{
		while (true)
		{
			transform.Rotate (rotationVector * Time.deltaTime * speed);
			
			yield return null;
		}
	}
}
