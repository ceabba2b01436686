// Stand-in for DOTween's TweenSettingsExtensions.
namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetRecyclable<T>(this T t, bool recyclable) where T : Tween
        {
            if (t != null)
            {
                t.isRecyclable = recyclable;
            }
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null)
            {
                t.onComplete = action;
            }
            return t;
        }
    }
}
