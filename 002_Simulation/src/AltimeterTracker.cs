/*
 * Reports a rigidbody's height and whether its GameObject is active to subscribers. Height is the
 * y of the world centre of mass minus a fixed offset. Initialize links every CubeAltimeter child
 * to this tracker and joins the ticker only if at least one exists. Each Tick first raises any
 * change in active state, then, while active, recomputes height every TicksPerUpdate ticks.
 * Subscribe sends the last active state at once, but height only on the next recompute.
 */
using System;
using UnityEngine;
using Svelto.Ticker;

class AltimeterTracker : ITickable
{
    public AltimeterTracker()
    {
    }

    /// <summary>
    /// Subclasses override this to throttle height updates: with 1 height is sent every active
    /// tick, with 3 on every third.
    /// </summary>
    protected virtual int TicksPerUpdate()
    {
        return 1;
    }

    public virtual void Initialize(Rigidbody a, float b, ITicker c)
    {
        CubeAltimeter[] _a0 = a.GetComponentsInChildren<CubeAltimeter>();
        // With no CubeAltimeter children nothing is stored or registered, so Tick never runs and
        // the rigidbody stays null.
        if (_a0.Length == 0)
            return;
        for (int _i1 = 0; _i1 < _a0.Length; _i1++)
            _a0[_i1].SetAltimeterManager(this);
        this.__rigidBody = a;
        this.__go = this.__rigidBody.gameObject;
        this.__centerOfMassOffset = b;
        // Sends a first height to whoever has already subscribed, before the first tick.
        this.__UpdateHeight();
        c.Add(this);
    }

    public void Subscribe(Action<float> a, Action<bool> i)
    {
        __heightChanged += a;
        __activeChanged += i;
        // The new subscriber learns the current active state at once, so it need not wait for a
        // change.
        i(this.__lastActive);
    }

    public void Unsubscribe(Action<float> a, Action<bool> r)
    {
        __heightChanged -= a;
        __activeChanged -= r;
    }

    public void Tick(float _num)
    {
        if (this.__rigidBody != null)
        {
            // Active changes are reported even while inactive; height work below only runs while
            // active.
            if (this.__go.activeInHierarchy != this.__lastActive)
            {
                this.__lastActive = this.__go.activeInHierarchy;
                this.__activeChanged(this.__lastActive);
            }
			
            if (this.__lastActive)
            {
                // The counter advances only on active ticks; with TicksPerUpdate 3 it counts 1, 2,
                // 3, then updates and resets to 0.
                if ((this.__updateCount += 1) >= TicksPerUpdate())
                {
                    this.__UpdateHeight();
                    this.__updateCount = 0;
                }
            }
        }
    }

    void __UpdateHeight()
    {
        // For example, a centre of mass at y 5.2 with offset 0.7 reports 4.5.
        float _num0 = this.__rigidBody.worldCenterOfMass.y - this.__centerOfMassOffset;
        this.__heightChanged(_num0);
    }

    Rigidbody __rigidBody;
    GameObject __go;
    int __updateCount;
    bool __lastActive;
    float __centerOfMassOffset;

    /// <summary>
    /// Both events start with an empty handler, so raising them with no subscribers does not throw.
    /// </summary>
    event Action<float> __heightChanged = (float a) => {};
    event Action<bool> __activeChanged = (bool a) => {};
}
