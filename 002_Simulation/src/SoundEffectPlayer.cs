/// <summary>
/// Posts Fabric sound events on a target object. Start and stop each post a fixed event. A
/// coroutine waits for a delay, then picks one event from a flag and a count.
/// </summary>
internal sealed class SoundEffectPlayer : ISoundEffectPlayer {
    public System.Collections.IEnumerator DelayedSoundRoutine(float delay, bool playFinal, int count, UnityEngine.GameObject target) {
        yield return new Svelto.Tasks.WaitForSecondsEnumerator(delay);
        // After the wait, playFinal takes precedence. Otherwise a count of 1 plays nothing, a
        // count of 10 or less (zero and negatives included) plays one event, and a count above 10
        // plays another.
        if (playFinal) {
            Fabric.EventManager.Instance.PostEvent(ObfuscatedStrings.GetString(1517029852), Fabric.EventAction.PlaySound, null, target);
        } else if (count != 1) {
            if (count <= 10) {
                Fabric.EventManager.Instance.PostEvent(ObfuscatedStrings.GetString(1517029808), Fabric.EventAction.PlaySound, null, target);
            } else {
                Fabric.EventManager.Instance.PostEvent(ObfuscatedStrings.GetString(1517029760), Fabric.EventAction.PlaySound, null, target);
            }
        }
    }
    public void PlayStartSound(UnityEngine.GameObject target) {
        Fabric.EventManager.Instance.PostEvent(ObfuscatedStrings.GetString(1517029712), Fabric.EventAction.PlaySound, null, target);
    }
    public void PlayStopSound(UnityEngine.GameObject target) {
        Fabric.EventManager.Instance.PostEvent(ObfuscatedStrings.GetString(1517029664), Fabric.EventAction.PlaySound, null, target);
    }
}
