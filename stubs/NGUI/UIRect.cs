// Stand-in for NGUI's UIRect.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public enum AnchorUpdate
    {
        OnEnable,
        OnUpdate,
        OnStart
    }

    public class AnchorPoint
    {
        public Transform target;

        public float relative;

        public int absolute;

        public void Set(float relative, float absolute)
        {
            this.relative = relative;
            this.absolute = Mathf.FloorToInt(absolute + 0.5f);
        }
    }

    public AnchorUpdate updateAnchors = AnchorUpdate.OnUpdate;

    public AnchorPoint leftAnchor = new AnchorPoint();

    public AnchorPoint rightAnchor = new AnchorPoint();

    public AnchorPoint bottomAnchor = new AnchorPoint();

    public AnchorPoint topAnchor = new AnchorPoint();

    public abstract float alpha { get; set; }
}
