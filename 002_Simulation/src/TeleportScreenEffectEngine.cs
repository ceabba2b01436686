/*
 * Runs a screen effect around teleports. Component nodes get OnTeleportChanged subscribed to both
 * their teleport start and end events, while the one render node supplies the effect view. A
 * teleport event records whether the teleport is active and resets the three effect timers. Each
 * tick while animating then fades the blink material value, vignetting intensity and chromatic
 * aberration in while teleporting and out afterwards, until the fade-out finishes and the effect
 * object is hidden.
 */
using System;
using Svelto.ECS;
using Svelto.Ticker;
using UnityEngine;

internal sealed class TeleportScreenEffectEngine : IEngine, INodesEngine, INodeEngine<INode>, ITickable, ITickableBase
{
    public TeleportScreenEffectEngine()
    {
    }

    public Type[] AcceptedNodes()
    {
        return new Type[]
        {
            typeof(ComponentNode),
            typeof(RenderNode)
        };
    }

    public void Add(INode a)
    {
        ComponentNode componentNode = a as ComponentNode;
        if (componentNode != null)
        {
            // One handler serves both events; it tells a start from an end by the model view's
            // teleportActivated flag.
            componentNode.ModelViewRef.teleportStarted.subscribers += new Action<ModelView, int>(OnTeleportChanged);
            componentNode.ModelViewRef.teleportEnded.subscribers += new Action<ModelView, int>(OnTeleportChanged);
        }
        else
        {
            RenderNode renderNode = a as RenderNode;
            if (renderNode != null)
            {
                // Only one render node is kept; a later one replaces it.
                this.renderNode = renderNode;
            }
        }
    }

    public void Remove(INode a)
    {
        ComponentNode componentNode = a as ComponentNode;
        if (componentNode != null)
        {
            componentNode.ModelViewRef.teleportStarted.subscribers -= new Action<ModelView, int>(OnTeleportChanged);
            componentNode.ModelViewRef.teleportEnded.subscribers -= new Action<ModelView, int>(OnTeleportChanged);
            return;
        }
        RenderNode renderNode = a as RenderNode;
        if (renderNode != null)
        {
            this.renderNode = null;
        }
    }

    public void Tick(float a)
    {
        if (isAnimating)
        {
            BlinkEffectView view = this.renderNode.Renderer;
            // Current values are read before fading so that each fade method can skip channels
            // already at their target.
            float blinkAmount = view.blinkCameraEffectRenderer.material.GetFloat(ObfuscatedStrings.GetString(1517134450));
            float intensity = view.GetVignetting().intensity;
            float chromaticAberration = view.GetVignetting().chromaticAberration;
            if (isTeleporting)
            {
                FadeIn(view, blinkAmount, intensity, chromaticAberration);
                return;
            }
            FadeOut(view, blinkAmount, intensity, chromaticAberration);
        }
    }

    private void FadeOut(BlinkEffectView a, float b, float c, float g)
    {
        if (b > 0f)
        {
            // Mathf.Lerp clamps its factor to 0..1, so after the duration the value stays at 0.
            // Example: a timer of 0.25 over a 0.5 duration writes 0.5. Timers advance by
            // Time.deltaTime, not by the tick argument.
            float num = Mathf.Lerp(1f, 0f, a.mainCameraEffectTimer / a.GetFadeOutDuration());
            a.blinkCameraEffectRenderer.material.SetFloat(ObfuscatedStrings.GetString(1517134450), num);
            a.mainCameraEffectTimer += Time.deltaTime;
        }
        if (c > a.GetMinIntensity())
        {
            float intensity = Mathf.Lerp(a.GetMaxIntensity(), a.GetMinIntensity(), a.vignettingEffectTimer / a.GetVignettingFadeOutDuration());
            a.GetVignetting().intensity = intensity;
            a.vignettingEffectTimer += Time.deltaTime;
        }
        if (g > a.GetMinAberration())
        {
            float chromaticAberration = Mathf.Lerp(a.GetMaxAberration(), a.GetMinAberration(), a.aberrationEffectTimer / a.GetAberrationFadeOutDuration());
            a.GetVignetting().chromaticAberration = chromaticAberration;
            a.aberrationEffectTimer += Time.deltaTime;
        }
        // These checks use the start-of-tick values, so completion is seen on the tick after all
        // three channels reach their minimums; only then does the animation stop and the effect
        // object hide.
        if (b <= 0f && c <= a.GetMinIntensity() && g <= a.GetMinAberration())
        {
            isAnimating = false;
            a.GetEffectObject().SetActive(false);
        }
    }

    /// <summary>
    /// Fade-in never clears isAnimating; once all three channels reach their maximums the effect
    /// holds until a teleport end starts the fade-out.
    /// </summary>
    private static void FadeIn(BlinkEffectView a, float b, float c, float g)
    {
        if (b < 1f)
        {
            float num = Mathf.Lerp(0f, 1f, a.mainCameraEffectTimer / a.GetFadeInDuration());
            a.blinkCameraEffectRenderer.material.SetFloat(ObfuscatedStrings.GetString(1517134450), num);
            a.mainCameraEffectTimer += Time.deltaTime;
        }
        if (c < a.GetMaxIntensity())
        {
            float intensity = Mathf.Lerp(a.GetMinIntensity(), a.GetMaxIntensity(), a.vignettingEffectTimer / a.GetVignettingFadeInDuration());
            a.GetVignetting().intensity = intensity;
            a.vignettingEffectTimer += Time.deltaTime;
        }
        if (g < a.GetMaxAberration())
        {
            float chromaticAberration = Mathf.Lerp(a.GetMinAberration(), a.GetMaxAberration(), a.aberrationEffectTimer / a.GetAberrationFadeInDuration());
            a.GetVignetting().chromaticAberration = chromaticAberration;
            a.aberrationEffectTimer += Time.deltaTime;
        }
    }

    private void OnTeleportChanged(ModelView a, int b)
    {
        BlinkEffectView view = renderNode.Renderer;
        isTeleporting = a.teleportActivated;
        if (isTeleporting)
        {
            isAnimating = true;
            // The effect object is shown only on a teleport start; an end leaves it for FadeOut to
            // hide.
            view.GetEffectObject().SetActive(a.teleportActivated);
        }
        // Timers reset on both start and end, so each fade runs from the beginning of its curve.
        view.mainCameraEffectTimer = 0f;
        view.aberrationEffectTimer = 0f;
        view.vignettingEffectTimer = 0f;
    }

    private bool isAnimating;

    private bool isTeleporting;

    private RenderNode renderNode;
}
