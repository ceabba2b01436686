// Stand-in for DOTween's TweenExtensions.
namespace DG.Tweening
{
    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || !t.active)
            {
                return;
            }
            if (complete)
            {
                t.Complete();
            }
            t.active = false;
            DOTween.Detach(t);
        }
    }
}
