using Svelto.SignalChain;
using UnityEngine;

namespace Robocraft.GUI
{
	internal abstract class GenericComponentViewBase : MonoBehaviour
	{
		public void BubbleMessageUp(GenericComponentMessage message)
		{
			new BubbleSignal<IChainRoot>(base.transform).Dispatch(message);
		}
	}
}
