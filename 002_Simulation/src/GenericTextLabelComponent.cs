/*
 * Label component that shows one string from its presenter, picked by _dataIndex. A RefreshData
 * message reads that string, or clears the label when the presenter reports priority 0. A SetData
 * message writes the packed string directly. Value-change and refresh callbacks update the label
 * only for the tracked index. SetView must be given a GenericTextLabelComponentView before any
 * text is set.
 */
using Robocraft.GUI;
using System;

internal sealed class GenericTextLabelComponent : ScreenComponentBase
{
    #region overrides
    override public IComponentView GetView()
    {
        return _view;
    }

    public override void HandleMessage(GenericComponentMessage message)
    {
        switch(message.Message)
        {
            case MessageType.RefreshData:
                // With no presenter, RefreshData leaves the text unchanged.
                if(GetPresenter() != null)
                {
                    if(GetPresenter().GetPriority() != 0)
                    {
                        string str = GetPresenter().ConvertKeyToType<String>(_dataIndex);
                        SetText(str);
                    }
                    else
                    {
                        SetText(String.Empty);
                    }
                }
                break;
            case MessageType.SetData:
                SetText(message.Data.UnpackData<String>());
                break;
        }
        // The base handling runs after the text has been updated.
        base.HandleMessage(message);
    }
    #endregion


    private void SetText(String newText)
    {
        _view.SetTextLabel(newText);
    }

    public void SetDataIndex(int index)
    {
        _dataIndex = index;
    }


    #region overrides
    public override void SetView(IComponentView componentView)
    {
        // A view of any other type leaves _view null because of the as-cast.
        _view = componentView as GenericTextLabelComponentView;
    }

    override protected void OnValueChanged(int index)
    {
        // Changes at other indices are ignored.
        if(index == _dataIndex)
            SetText(GetPresenter().ConvertKeyToType<String>(_dataIndex));
    }

	override protected void OnRefresh()
	{
		OnValueChanged(_dataIndex);
	}
    #endregion


    private GenericTextLabelComponentView _view;

    private int _dataIndex;
}
