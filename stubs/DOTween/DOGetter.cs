// Stand-in for DOTween's DOGetter<T>.
namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
}
