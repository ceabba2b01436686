using UnityEngine;

internal sealed class aqu : ScreenComponentBase
{
	private GenericImageComponentView _view;

	private int _dataIndex;

	public override IComponentView GetView()
	{
		return _view;
	}

	public override void SetView(IComponentView view)
	{
		_view = view as GenericImageComponentView;
	}

	public void pwr(int dataIndex)
	{
		_dataIndex = dataIndex;
	}

	protected override void OnValueChanged(int index)
	{
		if (index == _dataIndex && GetPresenter() != null)
			_view.SetImage(GetPresenter().ConvertKeyToType<Texture>(_dataIndex));
	}

	protected override void OnRefresh()
	{
		OnValueChanged(_dataIndex);
	}
}
