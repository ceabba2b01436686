/*
 * Plays a tower's capture effect. ChangeTeam cancels any running effect and starts SwitchTeam,
 * which recolours the particles and beam and waits dramaticPause. BlastSphere then grows and fades
 * a sphere over blastSphereTime, invokes the callback once, hides the sphere and clears
 * isSwitchingteams. particles needs at least eight entries and teamColors needs two.
 */
using UnityEngine;
using System.Collections;
using System;
using Svelto.Tasks;


public class FusionTowerEffect : MonoBehaviour
{
	public bool isMyTeam;
	public float dramaticPause;


	public float respawnCubesWait
	{
		get
		{
			return dramaticPause;
		}


	}
	public Material[] teamTowers;


	public Material[] teamBeams;
	public Material[] teamBeamGlows;
	public Color[] teamColors;
	public LensFlare flare;
	public bool isSwitchingteams = false;
	public Renderer beamRenderer;
	public ParticleSystem[] particles;
	public Transform blastSphere;
	
	private Material blastSphereMaterial;
	public float blastSphereMaxSize = 85.0f;
	public float blastSphereTime = 1.0f;
	
	public float maxFlareSize = 1;
	
	public float beamMovePower = 10;
	public float beamMaxSize = 1.5f;

	void Start()
	{
		flare.brightness = 0;
		blastSphereMaterial=blastSphere.GetComponent<Renderer>().material;
		particles[1].startSize = 0.25f;
		particles[2].startSize = 0.25f;
		
		//Set random idle speed
		float speed =beamRenderer.material.GetFloat("_speed");
		// Picks a shader speed within 5 percent of the material's value; for example, 2 becomes a
		// value from 1.9 to 2.1, so each tower idles at its own pace.
		beamRenderer.material.SetFloat("_speed",UnityEngine.Random.Range((speed*.95f),(speed*1.05f)));
	}
	public void ChangeTeam(bool teamValue, Action callback)
	{
		isSwitchingteams = true;
		// Cancels an effect already running. If that run had not yet passed 40 percent of its
		// blast, its callback is never invoked.
		StopAllCoroutines();
		StartCoroutine(SwitchTeam(teamValue, callback));
	}
	IEnumerator SwitchTeam(bool teamValue, Action callback)
	{
		// true selects index 0 of the team arrays and false selects index 1.
		int k = teamValue?0:1;
		
		ChangeColors(k);
		particles[5].Play();
		particles[0].Play();
		particles[1].Play();
		
		blastSphere.localScale = Vector3.zero;
		blastSphere.gameObject.SetActive(true);
		if (blastSphereMaterial==null) blastSphereMaterial=blastSphere.GetComponent<Renderer>().material;

		beamRenderer.material.SetColor("_TintColor", teamColors[k]);
		
		yield return new WaitForSecondsEnumerator(dramaticPause);
		
		particles[3].Play();
		particles[0].Stop();
		particles[1].Stop();
		particles[2].Stop();
		particles[4].Play();

		StartCoroutine(BlastSphere(k, callback));


	}
	void ChangeColors(int k)
	{
		Color col = teamColors[k];
		col.a = 1;
		particles[3].startColor = col;
		particles[6].startColor = col;
		particles[7].startColor = col;
		   
	}
	
	
	IEnumerator BlastSphere(int k, Action callback)
	{
		bool isCallbackCalled = false;
		float timer=0,percent=0;
		Vector3 targetSize = Vector3.one * blastSphereMaxSize;
		Color bsColor = teamColors[k];
		bsColor.a=1;
		blastSphereMaterial.SetColor("_TintColor",bsColor);
		
		particles[0].Play();
		// Loops until the full blastSphereTime has passed and the callback has fired. The warning
		// only logs when time ran out first.
		while (timer <= blastSphereTime || !isCallbackCalled)
		{
			if(timer> blastSphereTime && !isCallbackCalled) 
			{
				Utility.Console.LogWarning("stuck somewhere! The capture was not called back on the expected frame?");
			}
			
			timer += Time.deltaTime;
			percent = Mathf.Clamp01(timer / blastSphereTime);
			
			blastSphere.localScale = Vector3.Lerp(Vector3.zero, targetSize, percent);
			
			if (percent < 0.8f) flare.brightness = Mathf.Lerp(maxFlareSize*0.5f, maxFlareSize, Mathf.Sin( Mathf.PI * percent));
				
			// With a blastSphereTime of 1, the callback fires on the first frame where the
			// accumulated time passes 0.4 s. The flag limits it to one call.
			if (percent > 0.4f && !isCallbackCalled ) 
			{
				isCallbackCalled = true;
				callback();
			}
			
			blastSphereMaterial.SetFloat("_Level", Mathf.Lerp(1, 0, percent));
			flare.brightness = Mathf.Lerp(maxFlareSize*0.5f, 0, percent);
			yield return null;
		}
		
		blastSphere.gameObject.SetActive(false);
		// Keeps particle system 0 playing for another half second after the sphere hides.
		// isSwitchingteams stays true until then.
		yield return new WaitForSecondsEnumerator(0.5f);
		particles[0].Stop();

		isSwitchingteams = false;
	}
	
}
