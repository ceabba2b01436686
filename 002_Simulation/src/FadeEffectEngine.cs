/*
 * Runs three timed shader effects on entities, kept as lists of target ids: fade-in followed by an
 * icon hold and hide, highlight, and fade-out. Add and Remove attach and detach the engine's
 * handlers on a FadeNode's three FadeState events, and those handlers only append the target id to
 * the matching list. Tick advances the lists in a fixed order. Each update queries the node
 * database for the nodes it needs, skips ids that lack any of them, steps a shader float, and
 * collects finished ids into a completed list. That list is removed from the active list only
 * after the loop ends.
 */
using System;
using Svelto.DataStructures;
using Svelto.ECS;
using Svelto.ECS.Legacy;
using Svelto.Ticker;
using UnityEngine;

sealed class FadeEffectEngine : IEngine, INodesEngine, IQueryableNodeEngine, INodeEngine<INode>, ITickable
{
    /// <summary>
    /// Set by the framework through the explicit IQueryableNodeEngine property, and every update
    /// loop needs it set before the first Tick.
    /// </summary>
    IEngineNodeDB nodesDB;

    IEngineNodeDB Svelto.ECS.IQueryableNodeEngine.nodesDB
    {
        set
        {
            nodesDB = value;
        }
    }

    System.Type[] Svelto.ECS.INodesEngine.AcceptedNodes()
    {
        return new System.Type[]
        {
            typeof (FadeNode)
        };
    }

    /// <summary>
    /// Each Add attaches one more subscription per event, so from then on each raised event appends
    /// the node's id to the matching list.
    /// </summary>
    void Svelto.ECS.INodeEngine<INode>.Add (INode node)
    {
        if(node is FadeNode)
        {
            var fadeNode = node as FadeNode;

            fadeNode.fadeState.GetFadeInEvent().subscribers += OnFadeIn;
            fadeNode.fadeState.GetHighlightEvent().subscribers += OnHighlight;
            fadeNode.fadeState.GetFadeOutEvent().subscribers += OnFadeOut;
        }
    }

    /// <summary>
    /// Detaching stops new ids from being queued. Ids already in the active lists stay there and
    /// are skipped while their node queries fail.
    /// </summary>
    void Svelto.ECS.INodeEngine<INode>.Remove (INode node)
    {
        if(node is FadeNode)
        {
            var fadeNode = node as FadeNode;

            fadeNode.fadeState.GetFadeInEvent().subscribers -= OnFadeIn;
            fadeNode.fadeState.GetHighlightEvent().subscribers -= OnHighlight;
            fadeNode.fadeState.GetFadeOutEvent().subscribers -= OnFadeOut;
        }
    }

    /// <summary>
    /// Reused for every highlight progress dispatch instead of being allocated each frame; each
    /// dispatch first overwrites its target id and strength.
    /// </summary>
    FadeContext _fadeContext = new FadeContext();
    /// <summary>
    /// Active target ids per effect, filled by the event handlers, plus per-effect lists of ids
    /// that finished during the current tick.
    /// </summary>
    readonly FasterList<int> _fadingOut = new FasterList<int>();
    readonly FasterList<int> _highlighting =  new FasterList<int>();
    readonly FasterList<int> _fadingIn = new FasterList<int>();
    readonly FasterList<int> _fadeOutCompleted = new FasterList<int>();
    readonly FasterList<int> _highlightCompleted = new FasterList<int>();
    readonly FasterList<int> _fadeInCompleted = new FasterList<int>();

    /// <summary>
    /// Advances and prunes fade-in first, then highlight, then fade-out. The updates step their
    /// timers by Time.deltaTime.
    /// </summary>
    public void Tick (float deltaSec)
    {
        UpdateFadeIn();
        UpdateHighlight();
        UpdateFadeOut();
    }

    /// <summary>
    /// The handlers only enqueue the id, and the effect starts on the next Tick that walks that
    /// list.
    /// </summary>
    void OnFadeOut (FadeState sender, int targetId)
    {
        _fadingOut.Add(targetId);
    }

    void OnHighlight (FadeState sender, int targetId)
    {
        _highlighting.Add(targetId);
    }

    void OnFadeIn (FadeState sender, int targetId)
    {
        _fadingIn.Add(targetId);
    }

    /// <summary>
    /// While the overlay strength is below 1, it is ramped from 0 to 1 over the fade-in duration,
    /// and the started event fires on the frame where elapsed is still exactly 0. Example: with a
    /// duration of 0.5 and elapsed at 0.25, the strength is 0.5. Once the strength reaches 1, later
    /// frames run the hold and hide phase instead.
    /// </summary>
    void UpdateFadeIn ()
    {
        for (int i = 0; i < _fadingIn.Count; i++)
        {
            int targetID = _fadingIn[i];

            FadeNode fadeNode;
            MechEntityNode entityNode;
            if (nodesDB.QueryNode (targetID, out fadeNode) &&
                nodesDB.QueryNode (targetID, out entityNode))
            {
                var fadeState = fadeNode.fadeState;
                float elapsed = fadeState.GetFadeInElapsed ();
                float duration = fadeState.GetFadeInDuration ();
                Renderer cachedRenderer = fadeState.GetOverlayRenderer ();
                // The current strength is read back from the material, so the material and the
                // elapsed timer together hold the progress.
                float colorStrength = cachedRenderer.material.GetFloat (ObfuscatedStrings.GetString (1517135268));
                if (colorStrength < 1)
                {
                    if (elapsed == 0)
                        entityNode.fadeEvent.GetFadeInStartedEvent ().Dispatch (ref targetID);

                    // Mathf.Lerp clamps the fraction, so the strength reaches exactly 1 on the
                    // first frame whose elapsed is at least the duration. Elapsed is advanced only
                    // after it has been used.
                    colorStrength = Mathf.Lerp (0, 1, elapsed / duration);
                    cachedRenderer.material.SetFloat (ObfuscatedStrings.GetString (1517135268), colorStrength);
                    fadeState.SetFadeInElapsed (fadeState.GetFadeInElapsed () + Time.deltaTime);
                }
                else
                {
                    UpdateHoldAndHide (ref targetID, entityNode, fadeState);
                }
            }
        }

        RemoveCompletedFadeIns ();
    }

    /// <summary>
    /// The icon strength falls from 1 to 0 over the hold duration, then rises from 0 back to 1 over
    /// the hide duration. After that, all three timers reset and the id is marked complete.
    /// Example: with a hold of 1 and elapsed at 0.25, the icon strength is 0.75.
    /// </summary>
    void UpdateHoldAndHide (ref int targetID, MechEntityNode entityNode, FadeState fadeState)
    {
        float elapsed = fadeState.GetHoldElapsed ();
        Renderer iconRenderer = fadeState.GetIconRenderer ();
        float colorStrength = iconRenderer.material.GetFloat (ObfuscatedStrings.GetString (1517134450));
        float holdDuration = fadeState.GetHoldDuration ();
        if (colorStrength > 0 && elapsed <= holdDuration)
        {
            // Hold-started fires only on a frame whose hold timer is exactly 0.
            if (elapsed == 0) 
                entityNode.fadeEvent.GetHoldStartedEvent ().Dispatch (ref targetID);

            colorStrength = Mathf.Lerp (1, 0, elapsed / holdDuration);
            iconRenderer.material.SetFloat (ObfuscatedStrings.GetString (1517134450), colorStrength);
            fadeState.SetHoldElapsed (fadeState.GetHoldElapsed () + Time.deltaTime);
        }
        else
        {
            elapsed = fadeState.GetHideElapsed ();
            float hideDuration = fadeState.GetHideDuration ();
            // Reached once the icon strength has hit 0 or the hold time has passed; colorStrength
            // still holds the value read at the top.
            if (colorStrength < 1 && elapsed <= hideDuration)
            {
                colorStrength = Mathf.Lerp (0, 1, elapsed / hideDuration);
                fadeState.GetIconRenderer ().material.SetFloat (ObfuscatedStrings.GetString (1517134450), colorStrength);
                fadeState.SetHideElapsed (fadeState.GetHideElapsed () + Time.deltaTime);
            }
            else
            {
                // Clearing the timers means a later run of the sequence starts from 0 and fires
                // its started events again.
                fadeState.SetFadeInElapsed (0);
                fadeState.SetHoldElapsed (0);
                fadeState.SetHideElapsed (0);
                _fadeInCompleted.Add (targetID);
            }
        }
    }

    /// <summary>
    /// Pruning after the loop keeps _fadingIn unchanged while UpdateFadeIn walks it by index.
    /// </summary>
    void RemoveCompletedFadeIns ()
    {
        for (int i = 0; i < _fadeInCompleted.Count; i++)
        {
            _fadingIn.Remove (_fadeInCompleted[i]);
        }

        _fadeInCompleted.Clear ();
    }

    /// <summary>
    /// Ramps the overlay's highlight float from 0 to 1 over the item's highlight duration minus the
    /// state's offset, and dispatches a progress event with the new strength on every frame.
    /// Example: with a duration of 2, an offset of 0.5 and elapsed at 0.75, the strength is 0.5.
    /// When the strength reaches 1, the completed event fires, the float is set back to 0 and the
    /// timer is cleared. This update also needs an ItemNode for the id.
    /// </summary>
    void UpdateHighlight ()
    {
        for (int i = 0; i < _highlighting.Count; i++)
        {
            int targetID = _highlighting[i];

            FadeNode fadeNode;
            MechEntityNode entityNode;
            ItemNode itemNode;
            if (nodesDB.QueryNode (targetID, out fadeNode) &&
                nodesDB.QueryNode (targetID, out entityNode) &&
                nodesDB.QueryNode (targetID, out itemNode))
            {
                var fadeState = fadeNode.fadeState;
                float duration = itemNode.ItemData.GetHighlightDuration ();
                float offset = fadeState.GetHighlightOffset ();
                Dispatcher<FadeEvent, FadeContext> progressEvent = entityNode.fadeEvent.GetHighlightProgressEvent ();
                Material shaderMaterial = fadeState.GetOverlayRenderer ().material;
                float elapsed = fadeState.GetHighlightElapsed ();
                float colorStrength = shaderMaterial.GetFloat (ObfuscatedStrings.GetString (1517135252));
                if (colorStrength < 1)
                {
                    if (elapsed == 0)
                        entityNode.fadeEvent.GetHighlightStartedEvent ().Dispatch (ref targetID);

                    colorStrength = Mathf.Lerp (0, 1, elapsed / (duration - offset));
                    // Progress listeners receive this frame's strength before it is written to the
                    // material.
                    _fadeContext.Set (targetID, colorStrength);
                    progressEvent.Dispatch (ref _fadeContext);
                    shaderMaterial.SetFloat (ObfuscatedStrings.GetString (1517135252), colorStrength);
                    fadeState.SetHighlightElapsed (fadeState.GetHighlightElapsed () + Time.deltaTime);
                }
                else
                {
                    entityNode.fadeEvent.GetHighlightCompletedEvent ().Dispatch (ref targetID);
                    shaderMaterial.SetFloat (ObfuscatedStrings.GetString (1517135252), 0);
                    fadeState.SetHighlightElapsed (0);
                    _highlightCompleted.Add (targetID);
                }
            }
        }

        RemoveCompletedHighlights ();
    }

    void RemoveCompletedHighlights ()
    {
        for (int i = 0; i < _highlightCompleted.Count; i++)
        {
            _highlighting.Remove (_highlightCompleted[i]);
        }

        _highlightCompleted.Clear ();
    }

    /// <summary>
    /// Works like fade-in in reverse on the same overlay float: the strength goes from 1 to 0 over
    /// the fade-out duration, and on the first frame both the fade-out-started and hide-started
    /// events fire. Example: with a duration of 1 and elapsed at 0.25, the strength is 0.75.
    /// Finishing resets only the fade-out timer.
    /// </summary>
    void UpdateFadeOut ()
    {
        for (int i = 0; i < _fadingOut.Count; i++)
        {
            int targetID = _fadingOut[i];

            MechEntityNode entityNode;
            FadeNode fadeNode;
            if (nodesDB.QueryNode (targetID, out entityNode) &&
                nodesDB.QueryNode (targetID, out fadeNode))
            {
                var fadeState = fadeNode.fadeState;
                float elapsed = fadeState.GetFadeOutElapsed ();
                float duration = fadeState.GetFadeOutDuration ();
                float colorStrength = fadeState.GetOverlayRenderer ().material.GetFloat (ObfuscatedStrings.GetString (1517135268));
                // If the overlay is already at 0, no started events fire and the id completes on
                // its first frame.
                if (colorStrength > 0)
                {
                    if (elapsed == 0)
                    {
                        entityNode.fadeEvent.GetFadeOutStartedEvent ().Dispatch (ref targetID);
                        entityNode.fadeEvent.GetHideStartedEvent ().Dispatch (ref targetID);
                    }

                    colorStrength = Mathf.Lerp (1, 0, elapsed / duration);
                    fadeState.GetOverlayRenderer ().material.SetFloat (ObfuscatedStrings.GetString (1517135268), colorStrength);
                    fadeState.SetFadeOutElapsed (fadeState.GetFadeOutElapsed () + Time.deltaTime);
                }
                else
                {
                    fadeState.SetFadeOutElapsed (0);
                    _fadeOutCompleted.Add (targetID);
                }
            }
        }

        RemoveCompletedFadeOuts ();
    }

    void RemoveCompletedFadeOuts ()
    {
        for (int i = 0; i < _fadeOutCompleted.Count; i++)
        {
            _fadingOut.Remove (_fadeOutCompleted[i]);
        }

        _fadeOutCompleted.Clear ();
    }
}
