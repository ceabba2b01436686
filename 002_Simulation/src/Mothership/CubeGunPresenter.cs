using System;
using Svelto.IoC;

namespace Mothership
{
	internal sealed class CubeGunPresenter
	{
		private CubeGunView _view;

		[Inject]
		internal CubeSelectionModel selectedCube { private get; set; }

		public void Init(CubeGunView view)
		{
			_view = view;
			selectedCube.AddCountChanged(new Action<int>(OnCountChanged));
			OnCountChanged(selectedCube.GetCount());
		}

		private void OnCountChanged(int count)
		{
			_view.SetNumCubesLeft((uint)Math.Max(0, count));
		}
	}
}
