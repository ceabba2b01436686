// Stand-in for DOTween's DOSetter<T>.
namespace DG.Tweening.Core
{
    public delegate void DOSetter<in T>(T pNewValue);
}
