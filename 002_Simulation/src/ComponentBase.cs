using Robocraft.GUI;

internal abstract class ComponentBase<T> : ScreenComponentBase
{
    protected GenericListComponentView listView;

    protected int currentPage;

    protected GenericListComponentView OwnedObjectList
    {
        get
        {
            return listView;
        }
    }

    protected int itemCount
    {
        get
        {
            return currentPage;
        }
    }

    public override IComponentView GetView()
    {
        return listView;
    }

    public override void SetView(IComponentView view)
    {
        listView = view as GenericListComponentView;
    }

    public virtual int GetComponentId()
    {
        return 0;
    }

    public virtual int GetMaxItems()
    {
        return int.MaxValue;
    }

    public virtual void ResetState()
    {
        currentPage = 0;
    }

    protected override void OnRefresh()
    {
        RefreshContents();
    }

    protected virtual void OnItemRemoved(int index)
    {
    }

    protected virtual void RefreshContents()
    {
        listView.Clear();
        int first = currentPage * GetMaxItems();
        int count = GetPresenter().GetPriority() - first;
        if (count > GetMaxItems())
        {
            count = GetMaxItems();
        }
        for (int i = 0; i < count; i++)
        {
            listView.AddItemAtBottom();
        }
        RefreshItems();
        listView.RepositionToTop();
    }

    protected virtual void RefreshItems()
    {
        for (int i = 0; i < listView.CurrentItemCount; i++)
        {
            RefreshItem(i);
        }
    }

    protected virtual void RefreshItem(int index)
    {
        listView.SetListData<T>(index, GetPresenter().ConvertKeyToType<T>(currentPage * GetMaxItems() + index));
    }

    public override void HandleMessage(GenericComponentMessage message)
    {
        switch (message.Message)
        {
            case MessageType.RefreshData:
                OnRefresh();
                break;
            case MessageType.NextListPage:
                if ((long)(currentPage + 1) * GetMaxItems() < GetPresenter().GetPriority())
                {
                    currentPage++;
                    RefreshContents();
                }
                break;
            case MessageType.PreviousListPage:
                if (currentPage > 0)
                {
                    currentPage--;
                    RefreshContents();
                }
                break;
        }
        base.HandleMessage(message);
    }
}
