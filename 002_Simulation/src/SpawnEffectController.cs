/*
 * Plays a two-phase spawn animation on this object's children. In the first phase a sky beam
 * descends to the spawn point with a lens flare travelling along it. In the second phase a sphere
 * grows and fades while ring, ray and blast particles play and the beam retracts. StartSpawnEffect
 * blocks overlapping runs through isSpawning and starts the coroutine, which each frame reads the
 * camera cached in Start to dim the flare with distance. The caller's callback fires once, a
 * quarter of the way into the second phase, and the object deactivates itself at the end, so it
 * must be active again before the next run.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Utility;

/// A script to control all components of the spawning effect
public class SpawnEffectController : MonoBehaviour
{

    #region Variables

    /// <summary>
    /// Set by StartSpawnEffect and cleared only when the coroutine finishes, so start requests made
    /// while it is true are ignored.
    /// </summary>
    private bool isSpawning = false;

    public float beamDuration = 1f;		// How long the beam effect should stay for.
    public float beamRetractSpeed = 2;	// Retraction is shorter and faster, so multiply by this amount
    public float effectDuration = 2; 	// How long the effect lasts
    public float lensFlareStartSize = 0.2f; // Starting size of lens flare
    public float lensFlareMaxSize = 1f; // Upper limit of lens flare brightness     
    public float beamStartHeight = 50; // How high the beam starts
    private Vector3 position; 			// This object's position
    public Transform spawnSphere; 	// Reference to the sphere
    private Renderer spawnSphereRenderer; // Renderer of the spawn sphere
    public ParticleSystem spawnRays;  // Radial beams effect
    public ParticleSystem spawnRings; // Expanding strand rings effect
    public ParticleSystem spawnBlast; // Cloudy blast effect
    public LensFlare spawnLensFlare;  // Flare seen from a distance
    public LineRenderer spawnBeam; 	// Beam that starts high and focuses at the player
    private Color colorWhite = Color.white; // shortcut reference to Color.white
    private Color colorClear = new Color(1, 1, 1, 0); // Transparent white
    /// <summary>
    /// Compared against the squared camera distance in the coroutine, and every unit past it lowers
    /// the flare by mod.
    /// </summary>
    public float distance = 800; // How close the camera needs to be to see the effect fully.
    private Camera mainCam; // The current eyesight :P
    private float mod = 0.0001f; // Modifier used to dim down the effect if the camera gets too far.
    #endregion

    // Use this for initialization
    void Start()
    {
        // The flare stays off until the coroutine enables it and places it at the top of the beam.
        spawnLensFlare.enabled = false;			// Making sure the LensFlare component is disabled on start.
        mainCam = Camera.main;
        // The coroutine reads mainCam and this renderer, so Start must have cached them before the
        // effect reaches the code that uses them.
        spawnSphereRenderer = spawnSphere.GetComponent<Renderer>();
    }

    /// Public entry point to start the effect from anywhere.
    public void StartSpawnEffect(float size, Action onEffectHalfway)
    {
        if (!isSpawning)
        {
            isSpawning = true;

            StartCoroutine(SpawnEffect(size, onEffectHalfway));
        }
    }

    /// Effect script.
    private IEnumerator SpawnEffect(float size, Action onEffectHalfway)
    {
        float timer = 0;
        float lineTimer = 0;
        float distancedMod = 1;
        float distanceSqr = 0;
        bool isLightFlowing = false;


        position = transform.position;          // Spawn position is this object's position.
        Vector3 startPos = position + Vector3.up * beamStartHeight;     // Starting position of the beam.
        // Only startPos.y is used, so the top point keeps x and z at zero and sits beamStartHeight
        // above the object's y.
        spawnBeam.SetPosition(0, new Vector3(0, startPos.y, 0));  		// Set the sky side end of the beam.
        spawnBeam.SetPosition(1, Vector3.zero);
        // The beam finishes 5 units below the spawn point rather than exactly at it.
        Vector3 endPos = position - Vector3.up * 5;   // Where the beam ends at the end of the effect.
        // The start colour is transparent and the end colour is white, so the beam fades in from
        // the sky end towards its descending end.
        spawnBeam.SetColors(colorClear, colorWhite); 	// Have the beam grow out of transparency.
        // Turn on the lensflare
        spawnLensFlare.enabled = true;

        // Set the brightness equal to calculated lens
        spawnLensFlare.brightness = (lensFlareStartSize);

        // Beam effect lasts shortly then stops.
        while (timer < beamDuration)
        {
            timer += Time.deltaTime;		// Timer for other animations that don't relate to line.
            // Normalises progress to the 0 to 1 range, so with beamDuration 1 and 0.45 s elapsed
            // the value is 0.45 and the flare is 45% of the way down.
            lineTimer = timer / beamDuration; // Timer solely for line renderer animations.

            /*
			// Always find the distance in real time, no storing, in case the player switches cameras
			// or is moving around. Accounts for squaring the magnitude for the extra performance saved. 
            */
            if (mainCam)
            {
                // Recomputed every frame so that camera movement or a camera switch changes the
                // dimming straight away.
                distanceSqr = (mainCam.transform.position - transform.position).sqrMagnitude;
            }
            else
            {
                Utility.Console.Log("No Main Camera");
            }

            /*
			// Where the main cam is beyond the min distance, calculate new flare and beam modifier.
             */
            if (distanceSqr > distance)
            {
                // For example, distanceSqr 5800 with distance 800 and mod 0.0001 gives 1 - 5000 *
                // 0.0001 = 0.5, which halves the flare.
                distancedMod = Mathf.Max(0, 1 - (distanceSqr - distance) * mod);
            }
            else
            {
                distancedMod = 1;
            }

            // Animations for lensflare brightness and flaring, and main beam opening.
            spawnLensFlare.transform.position = Vector3.Lerp(startPos, position, lineTimer);
            // During the beam phase the flare runs at half its distance-scaled maximum, whatever
            // lineTimer is.
            spawnLensFlare.brightness = lensFlareMaxSize * distancedMod * 0.5f;
            // Moves the lower point of the beam from the sky height down to endPos.y as lineTimer
            // goes from 0 to 1.
            spawnBeam.SetPosition(1, new Vector3(0, Mathf.Lerp(startPos.y, endPos.y, lineTimer)));

            // Time has reached a specified point for other effects to play,
            // e.g. beam effects follow, and particle effects.
            if (timer / beamDuration > 0.9f)
            {
                // The flag makes the blast and rays start once, on the first frame past 90% of
                // beamDuration, instead of restarting on every frame after it.
                if (!isLightFlowing)
                {
                    isLightFlowing = true;
                    spawnBlast.Play();
                    spawnRays.Play();
                }
            }
            yield return null;
        }

        // Effect duration has begun
        timer = 0;
        // Both timers restart for the second phase and are now measured against effectDuration.
        lineTimer = 0;
        // Time is nearly up for the particles so the ring effect can also stop.
        spawnRings.startLifetime = effectDuration * 0.5f;
        // Ring size scales with the caller's size, so size 10 gives 10 * 1.5 * 0.05 = 0.75.
        spawnRings.startSize = size * 1.5f * 0.05f;
        spawnBlast.startLifetime = effectDuration * 0.75f;
        // Cutoff is reset to 1 here and then lowered to 0 during the second quarter of this phase.
        spawnSphereRenderer.material.SetFloat("_Cutoff", 1);

        spawnRings.Play(); // starts the movement of rings.

        bool halfwayEffectDone = false;		// Whether the halfway callback has been invoked.
        bool hasSetDestroy = false;		    // Whether the rays have been stopped.

        Vector3 spawnSphereEndSize = Vector3.one * size;	// Vector3 to lerp the sphere
        while (timer < effectDuration)
        {

            // Time how long the entire effect has been running
            timer += Time.deltaTime;
            lineTimer = timer / effectDuration;

            // Only perform this, where it is needed.
            if (mainCam)
            {
                distanceSqr = (mainCam.transform.position - transform.position).sqrMagnitude;
            }
            else
            {
                Utility.Console.LogError("No Main Camera", true);
            }

            if (distanceSqr > distance)
            {
                distancedMod = Mathf.Max(0, 1 - (distanceSqr - distance) * mod);
            }
            else
            {
                distancedMod = 1;
            }

            // Sphere's beginning animation
            if (lineTimer <= 0.25f) // For the first x seconds of the line animation
            {
                // In the first quarter, lineTimer * 4 runs from 0 to 1, so with effectDuration 2
                // the sphere reaches full size after 0.5 s.
                spawnSphere.localScale = Vector3.Lerp(Vector3.zero, spawnSphereEndSize, lineTimer * 4); // Scale up to normal size
            }

            // Update the lensflare
            spawnLensFlare.brightness = Mathf.Lerp(0, lensFlareMaxSize * distancedMod, Mathf.Sin(Mathf.PI * lineTimer));

            // Sphere's retraction animation
            if (lineTimer > 0.25f)
            {
                // Turn off the Cutoff rendering on the sphere to dissapear it
                spawnSphereRenderer.material.SetFloat("_Cutoff", Mathf.Lerp(1, 0, (lineTimer - 0.25f) * 4));
                // Between 25% and 50%, (lineTimer - 0.25) * 4 goes from 0 to 1 while the sphere
                // grows to 1.5 times its size and cutoff falls from 1 to 0. Lerp clamps after 50%,
                // so both stay at their end values.
                spawnSphere.localScale = Vector3.Lerp(spawnSphereEndSize, spawnSphereEndSize * 1.5f, (lineTimer - 0.25f) * 4); // Scale back up while fading away
                // Once it reaches halfway, any particular code can be added here.
                if (!halfwayEffectDone)
                {
                    // The callback runs once, on the first frame past 25% of effectDuration; a
                    // null onEffectHalfway throws here and ends the coroutine.
                    halfwayEffectDone = true;

                    // Alert caller that we reached the halfway mark.
                    onEffectHalfway.Invoke();
                }
            }

            // Move the beam upward, as it fades away.
            spawnBeam.SetPosition(0, new Vector3(0, Mathf.Lerp(startPos.y, endPos.y, lineTimer * beamRetractSpeed)));
            // With beamRetractSpeed 2, both the top point and the fade reach endPos.y and full
            // transparency at lineTimer 0.5, and clamping holds them there afterwards.
            Color colorFade = Color.Lerp(colorWhite, colorClear, lineTimer * beamRetractSpeed);
            spawnBeam.SetColors(colorClear, colorFade);

            // When the halfway point is 100% reached, the rays turn off.
            if (timer / effectDuration > 0.5f)
            {
                if (!hasSetDestroy)
                {
                    hasSetDestroy = true;
                    // The rays stop at the midpoint of the second phase, which is the same moment
                    // the sphere finishes fading.
                    spawnRays.Stop();
                }
            }
            yield return null;
        }

        // End of the effect, turn off other components
        spawnRings.Stop();
        // The blast is never stopped here and ends on its own, since its start lifetime was set to
        // 75% of effectDuration.
        spawnRays.Stop();
        // Deactivate the effect gameobject.
        isSpawning = false;
        // isSpawning is cleared before deactivating, so a later StartSpawnEffect on the
        // reactivated object can run.
        gameObject.SetActive(false);
    }
}
