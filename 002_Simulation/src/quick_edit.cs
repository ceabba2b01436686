/// <summary>
/// Drives a pop-up list for choosing a clan type, and a paged list whose data rows sit under
/// collapsible headers. ClanTypePopUp shows the presenter's entry at its stored index on refresh,
/// and sends the chosen type up as a change message. ExpandableListPresenter lays out a page by
/// walking data rows and headers together: each header takes one slot, and rows under a collapsed
/// header take none. CountItemsOnPage, GetDataIndex and GetHeaderAt each repeat that walk.
/// Collapsed header texts are kept across refreshes and reapplied.
/// </summary>
internal sealed class ClanTypePopUp : ScreenComponentBase {
    private Robocraft.GUI.GenericPopUpListComponentView _popUpView;

    private int _selectedIndex;

    private ClanTypeContainer _clanType = new ClanTypeContainer(SocialServiceLayer.ClanType.Open);
    public override IComponentView GetView() {
        return _popUpView;
    }
    public override void HandleMessage(Robocraft.GUI.GenericComponentMessage message) {
        // Only refresh messages update the selection, and only when the presenter's GetPriority is
        // non-zero. The message always reaches the base handler afterwards.
        if (message.Message == Robocraft.GUI.MessageType.RefreshData && GetPresenter() != null && GetPresenter().GetPriority() != 0) {
            string selection = GetPresenter().ConvertKeyToType<string>(_selectedIndex);
            _popUpView.SetCurrentSelection(selection);
        }
        base.HandleMessage(message);
    }
    internal void SetSelectedIndex(int index) {
        _selectedIndex = index;
    }
    public void SelectClanType(int clanType) {
        // The int is cast directly to ClanType and packed into one reused container, which is sent
        // upward with this component's name.
        _clanType.PackData<SocialServiceLayer.ClanType>((SocialServiceLayer.ClanType)clanType);
        _popUpView.BubbleMessageUp(new Robocraft.GUI.GenericComponentMessage(Robocraft.GUI.MessageType.PopUpListChanged, string.Empty, GetName(), _clanType));
    }
    public override void SetView(IComponentView view) {
        _popUpView = view as Robocraft.GUI.GenericPopUpListComponentView;
    }
}
internal class ExpandableListPresenter<T> : ComponentBase<T> {
    private ClanSearchContext _dataSource;

    /// <summary>
    /// Texts of headers collapsed through ToggleHeader. Each refresh reapplies them to the data
    /// source's headers by matching text.
    /// </summary>
    private System.Collections.Generic.HashSet<string> _collapsedHeaders = new System.Collections.Generic.HashSet<string>();
    protected ClanSearchContext GetDataSource() {
        return _dataSource;
    }
    public override void SetView(IComponentView view) {
        listView = view as Robocraft.GUI.GenericListComponentView;
    }
    public void SetDataSource(ClanSearchContext dataSource) {
        _dataSource = dataSource;
    }
    protected override void OnRefresh() {
        RefreshContents();
    }
    protected override void OnItemRemoved(int index) {
    }
    public override void ResetState() {
        _collapsedHeaders = new System.Collections.Generic.HashSet<string>();
        base.ResetState();
    }
    /// <summary>
    /// A foreach cannot remove from the set it iterates. So on the first text with no matching
    /// header, the loop removes that text, breaks and starts over. It ends once every remaining
    /// text has matched and been collapsed. The view is then cleared and refilled with a header or
    /// item slot for each position on the current page, and then each slot's data is set.
    /// </summary>
    protected override void RefreshContents() {
        bool restart = true;
        while (restart) {
            restart = false;
            foreach (string headerText in _collapsedHeaders) {
                bool found = SetHeaderExpanded(headerText, false);
                if (!found) {
                    _collapsedHeaders.Remove(headerText);
                    restart = true;
                    break;
                }
            }
        }
        listView.ForceRefreshContents();
        listView.Clear();
        {
            int itemCount = CountItemsOnPage(currentPage, GetMaxItems());
            for (int i = 0; i < itemCount; i++) {
                if (IsHeaderAt(i, currentPage, GetMaxItems())) {
                    (listView as Robocraft.GUI.GenericExpandeableListComponentView).AddNewHeaderItemAtBottom();
                } else {
                    listView.AddItemAtBottom();
                }
            }
        }
        RefreshItems();
        listView.RepositionToTop();
    }
    protected override void RefreshItems() {
        for (int i = 0; i < listView.CurrentItemCount; i++) {
            RefreshItem(i);
        }
    }
    /// <summary>
    /// Walks the data from the start in pages of pageSize slots. A header whose positionInData
    /// equals the current data index takes a slot and sets the collapsed state for the rows after
    /// it. A row takes a slot only while not collapsed. For example, take 5 rows and headers at 0
    /// and 3, with the first header collapsed and pageSize 10. Page 0 then holds header, header,
    /// row 3, row 4, which is 4 items.
    /// </summary>
    private int CountItemsOnPage(int page, int pageSize) {
        int itemsOnPage, dataIndex, headerIndex, pageCounter;
        int dataCount = GetPresenter().GetPriority();
        itemsOnPage = 0;
        pageCounter = 0;
        dataIndex = 0;
        headerIndex = 0;
        bool searching = true;
        bool collapsed = false;
        while (searching) {
            while (itemsOnPage < pageSize && dataIndex < dataCount) {
                if (headerIndex < _dataSource.GetPriority() && GetHeader(headerIndex)?.positionInData == dataIndex) {
                    collapsed = !GetHeader(headerIndex).expandedStatus;
                    itemsOnPage++;
                    headerIndex++;
                } else {
                    if (!collapsed) {
                        itemsOnPage++;
                    }
                    dataIndex++;
                }
            }
            // Earlier pages are walked and discarded. A page number past the end of the data
            // returns 0.
            if (pageCounter == page) {
                return itemsOnPage;
            }
            if (dataIndex >= dataCount) {
                searching = false;
            }
            itemsOnPage = 0;
            pageCounter++;
        }
        return 0;
    }
    private Robocraft.GUI.ExpandeableListHeaderData GetHeader(int index) {
        return _dataSource.ConvertKeyToType<Robocraft.GUI.ExpandeableListHeaderData>(index);
    }
    /// <summary>
    /// Repeats the same walk and stops at the given slot of the given page. For a header it sets
    /// isHeader and returns -1. For a visible row it returns the row's data index. Hidden rows take
    /// no slot, so in the example above slot 2 maps to data index 3. A slot past the data returns
    /// -1 with isHeader false.
    /// </summary>
    private int GetDataIndex(int index, int page, int pageSize, out bool isHeader) {
        isHeader = false;
        int position = 0;
        int pageCounter = 0;
        int dataIndex = 0;
        int headerIndex = 0;
        int dataCount = GetPresenter().GetPriority();
        bool searching = true;
        bool collapsed = false;
        while (searching) {
            while (position < pageSize && dataIndex < dataCount) {
                if (_dataSource.GetPriority() > headerIndex && GetHeader(headerIndex)?.positionInData == dataIndex) {
                    if (index == position && page == pageCounter) {
                        isHeader = true;
                        return -1;
                    }
                    position++;
                    collapsed = !GetHeader(headerIndex).expandedStatus;
                    headerIndex++;
                } else {
                    if (index == position && page == pageCounter && !collapsed) {
                        return dataIndex;
                    }
                    if (!collapsed) {
                        position++;
                    }
                    dataIndex++;
                }
            }
            if (dataIndex >= dataCount) {
                searching = false;
            }
            pageCounter++;
            position = 0;
        }
        return -1;
    }
    internal bool IsHeaderAt(int index, int page, int pageSize) {
        bool isHeader;
        GetDataIndex(index, page, pageSize, out isHeader);
        return isHeader;
    }
    /// <summary>
    /// Repeats the walk again and returns the header record itself for a header slot. It returns
    /// null for a row slot, for a slot past the data, and once a page ends with every header
    /// already passed.
    /// </summary>
    private Robocraft.GUI.ExpandeableListHeaderData GetHeaderAt(int index, int page, int pageSize) {
        int position = 0;
        int pageCounter = 0;
        int dataIndex = 0;
        int headerIndex = 0;
        int dataCount = GetPresenter().GetPriority();
        bool collapsed = false;
        while (true) {
            while (position < pageSize && dataIndex < dataCount) {
                if (headerIndex < _dataSource.GetPriority() && GetHeader(headerIndex)?.positionInData == dataIndex) {
                    if (index == position && page == pageCounter) {
                        return GetHeader(headerIndex);
                    }
                    position++;
                    collapsed = !GetHeader(headerIndex).expandedStatus;
                    headerIndex++;
                } else {
                    if (!collapsed) {
                        position++;
                    }
                    dataIndex++;
                }
            }
            if (headerIndex == _dataSource.GetPriority()) {
                return null;
            }
            if (dataIndex >= dataCount) {
                return null;
            }
            pageCounter++;
            position = 0;
        }
    }
    /// <summary>
    /// Matches by text, so only the first header with that text changes. It returns false when no
    /// header matches, and RefreshContents uses that to drop stale texts.
    /// </summary>
    internal bool SetHeaderExpanded(string headerText, bool expanded) {
        for (int i = 0; i < _dataSource.GetPriority(); i++) {
            Robocraft.GUI.ExpandeableListHeaderData header = GetHeader(i);
            if (header.headerText.Equals(headerText)) {
                GetHeader(i).expandedStatus = expanded;
                return true;
            }
        }
        return false;
    }
    internal void ToggleHeader(int index) {
        // A row slot yields a null header here, so callers check IsHeaderAt first. The flipped
        // state is recorded in or removed from _collapsedHeaders so it survives later refreshes.
        Robocraft.GUI.ExpandeableListHeaderData header = GetHeaderAt(index, currentPage, GetMaxItems());
        header.expandedStatus = !header.expandedStatus;
        if (!header.expandedStatus) {
            _collapsedHeaders.Add(header.headerText);
        } else {
            _collapsedHeaders.Remove(header.headerText);
        }
        RefreshContents();
    }
    public override void HandleMessage(Robocraft.GUI.GenericComponentMessage message) {
        Robocraft.GUI.MessageType type = message.Message;
        // Only button clicks inside this list's own items are consumed. Header slots toggle, and
        // row clicks go on to the base handler. Clicks on items that belong to other lists are
        // neither consumed nor passed on.
        if (type != Robocraft.GUI.MessageType.ButtonWithinListClicked) {
            base.HandleMessage(message);
        } else {
            GenericDataContainer.ListEntryData entry = message.Data.UnpackData<GenericDataContainer.ListEntryData>();
            if (listView.IsThisGameObjectOneOfMine(entry.View)) {
                message.Consume();
                int index = listView.GetIndexOfGameObjectInList(entry.View);
                if (IsHeaderAt(index, currentPage, GetMaxItems())) {
                    ToggleHeader(index);
                } else {
                    base.HandleMessage(message);
                }
            }
        }
    }
    /// <summary>
    /// Header slots get a ListHeaderInfo with the header's text, colour index and expanded state.
    /// Row slots get the presenter's item at the data index computed for that slot.
    /// </summary>
    protected override void RefreshItem(int index) {
        if (IsHeaderAt(index, currentPage, GetMaxItems())) {
            Robocraft.GUI.ExpandeableListHeaderData header = GetHeaderAt(index, currentPage, GetMaxItems());
            Robocraft.GUI.ListHeaderInfo info = new Robocraft.GUI.ListHeaderInfo(header.headerText, header.colorIndex, header.expandedStatus);
            listView.SetListData<Robocraft.GUI.ListHeaderInfo>(index, info);
        } else {
            int dataIndex;
            T data;
            bool isHeader;
            dataIndex = GetDataIndex(index, currentPage, GetMaxItems(), out isHeader);
            data = GetPresenter().ConvertKeyToType<T>(dataIndex);
            listView.SetListData<T>(index, data);
        }
    }
}
