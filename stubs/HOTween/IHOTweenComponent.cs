// Stand-in for HOTween's IHOTweenComponent.
namespace Holoville.HOTween
{
    public interface IHOTweenComponent
    {
        float duration { get; }

        bool isComplete { get; }

        void Play();

        void Kill();
    }
}
