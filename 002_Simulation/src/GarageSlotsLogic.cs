/// <summary>
/// Lays out the garage's horizontal strip of slots. A pool of slot objects, sized to the screen,
/// shows a scrolled window over the loadout list, followed by an add slot and a buy slot. SetView
/// wires the view's slider and arrows and enables Tick, which resizes the pool when the screen size
/// changes. Loadout updates, selection changes, the arrows and the slider adjust the selection or
/// the scroll offset and then call RefreshSlots. RefreshSlots clamps the offset, fills and
/// positions the visible slots, then places the add and buy objects and the arrows. Renames and
/// selections go to the GarageController passed to SetGarageController.
/// </summary>
internal sealed class GarageSlotsLogic : IInjectionListener, Svelto.Ticker.ITickable, Svelto.Ticker.ITickableBase
{
    /// <summary>
    /// Position of the active loadout within _loadouts, not its id; FindLoadoutIndex converts an id
    /// into it.
    /// </summary>
    private uint _selectedIndex;

    /// <summary>
    /// Width and height start at -1 so the first Tick after SetView reports a change and builds the
    /// slot pool.
    /// </summary>
    private int _lastScreenWidth = -1;

    private int _lastScreenHeight = -1;

    /// <summary>
    /// Index in _loadouts of the loadout drawn in the first slot. The value -1 asks the next layout
    /// pass to recentre on the selected loadout before clamping.
    /// </summary>
    private int _scrollOffset = -1;

    /// <summary>
    /// Index into _slots of the object showing the selected loadout, used when the name input gains
    /// focus.
    /// </summary>
    private int _selectedSlotIndex;

    /// <summary>
    /// Set while code drives a refresh. UpdateScrollOffset then writes the offset back to the
    /// slider, and OnSliderChanged ignores any callback, so the two cannot feed each other.
    /// </summary>
    private bool _updatingSlider;

    private System.Collections.Generic.List<Mothership.GarageSlot> _slots = new System.Collections.Generic.List<Mothership.GarageSlot>();

    private bool _initialised;

    private Mothership.GarageView _garageView;

    private Svelto.DataStructures.FasterList<ItemSlotData> _loadouts;

    private uint _activeLoadoutNumber;

    private Svelto.Factories.IGameObjectFactory _gameObjectFactory;

    private GarageThumbnailLoader _thumbnailLoader;

    private GameSessionState _sessionState;

    private GarageController _garageController;

    public GarageSlotsLogic()
    {
    }

    void IInjectionListener.OnDependenciesInjected()
    {
        this.thumbnailLoader.SetThumbnailReadyHandler(new System.Action<UniqueSlotIdentifier, UnityEngine.Texture2D>(this.OnThumbnailReady));
        this._updatingSlider = true;
        this._updatingSlider = false;
    }

    [Svelto.IoC.Inject]
    internal Svelto.Factories.IGameObjectFactory gameObjectFactory
    {
        private get
        {
            return this._gameObjectFactory;
        }
        set
        {
            this._gameObjectFactory = value;
        }
    }

    [Svelto.IoC.Inject]
    internal GarageThumbnailLoader thumbnailLoader
    {
        private get
        {
            return this._thumbnailLoader;
        }
        set
        {
            this._thumbnailLoader = value;
        }
    }

    [Svelto.IoC.Inject]
    public GameSessionState sessionState
    {
        private get
        {
            return this._sessionState;
        }
        set
        {
            this._sessionState = value;
        }
    }

    internal void SetGarageController(GarageController controller)
    {
        this._garageController = controller;
    }

    private GarageController GetGarageController()
    {
        return this._garageController;
    }

    public void SetView(Mothership.GarageView garageView)
    {
        this._garageView = garageView;
        this._garageView.SetSliderOnChangeCallback(new EventDelegate(new EventDelegate.Callback(this.OnSliderChanged)));
        // The left arrow lowers the offset by one, never below zero, and refreshes with the slider
        // flag set so the slider follows.
        this._garageView.SetArrowButtonCallbacks(new EventDelegate(new EventDelegate.Callback(() =>
        {
            this._updatingSlider = true;
            if (0 < this._scrollOffset)
            {
                this._scrollOffset--;
            }
            this.RefreshSlots();
            this._updatingSlider = false;
        })), new EventDelegate(new EventDelegate.Callback(this.OnRightArrow)));
        this._initialised = true;
    }

    public void Tick(float deltaSec)
    {
        if (this._initialised && this.HasScreenSizeChanged())
        {
            this.UpdateSlotCount();
            this.RefreshSlots();
        }
    }

    public void OnSlotRenamed(string name)
    {
        this.GetGarageController().RenameSlot(name);
    }

    public void OnNameInputSelected(UnityEngine.GameObject sender, bool selected)
    {
        if (selected)
        {
            // Fills the focused input with the active loadout's name, or an empty string if no
            // loadout has that id, and blocks keyboard shortcuts while typing. Losing focus
            // restores GUI-only shortcuts.
            this._slots[this._selectedSlotIndex].robotNameInput.value = this.GetActiveLoadoutName();
            this.sessionState.SetShortCutMode(ShortCutMode.NoKeyboardInputAllowed);
            return;
        }
        this.sessionState.SetShortCutMode(ShortCutMode.OnlyGUINoSwitching);
    }

    public void OnSlotSelected(uint number)
    {
        this.GetGarageController().SelectSlot(number);
    }

    internal void SetLoadouts(Svelto.DataStructures.FasterList<ItemSlotData> cubeLoadoutList, uint activeLoadoutNumber, uint maxLoadoutNumber)
    {
        this._loadouts = cubeLoadoutList;
        this._activeLoadoutNumber = activeLoadoutNumber;
        int num = this.FindLoadoutIndex(activeLoadoutNumber);
        if (num == -1)
        {
            num = 0;
        }
        this._selectedIndex = (uint)num;
        // Scroll speed shrinks as the list grows, counting the add and buy slots: 8 loadouts give
        // 10 / 10 = 1.
        int num2 = UnityEngine.Mathf.Max(1, cubeLoadoutList.Count + 2);
        this._garageView.SetScrollSpeed(10f / (float)num2);
        if (cubeLoadoutList.Count >= maxLoadoutNumber)
        {
            this._garageView.SetSlotLimitReached(true, maxLoadoutNumber);
        }
        else
        {
            this._garageView.SetSlotLimitReached(false, maxLoadoutNumber);
        }
        this._updatingSlider = true;
        this.RefreshSlots();
        this._updatingSlider = false;
    }

    private int FindLoadoutIndex(uint _loadoutNumber)
    {
        if (this._loadouts != null)
        {
            for (int i = 0; i < this._loadouts.Count; i++)
            {
                if (_loadoutNumber == this._loadouts[i].id)
                {
                    return i;
                }
            }
        }
        return -1;
    }

    private void UpdateSlotCount()
    {
        // Reserves a margin and an arrow on each side, one centre slot and one slot pair, then
        // fits as many further pairs as the remaining width allows. With width 1920, margin 10,
        // arrow 40 and slot 200, 1920 - 120 - 200 - 420 = 1180 leaves room for 2 pairs, giving 3 +
        // 4 = 7 slots. The count is always odd.
        float num = (float)this._garageView.Margin;
        float num2 = (float)UnityEngine.Screen.width;
        num2 -= (2f * num + (float)this._garageView.arrowSprite.width) * 2f;
        num2 -= (float)this._garageView.garageSlotWidthSpriteHelper.width;
        float num3 = (float)(this._garageView.garageSlotWidthSpriteHelper.width + this._garageView.Margin);
        num2 -= num3 * 2f;
        int num4 = 3;
        int num5 = (int)(num2 / (num3 * 2f));
        num4 += num5 * 2;
        // New slots are built from the prefab under the view's slot parent, with their button and
        // toggle broadcasters wired to the view's transform.
        if (this._slots.Count < num4)
        {
            int num6 = num4 - this._slots.Count;
            int i = 0;
            while (i < num6)
            {
                UnityEngine.GameObject gameObject = this.gameObjectFactory.Build(this._garageView.garageSlotPrefab);
                gameObject.transform.SetParent(this._garageView.garageSlotParent);
                Mothership.GarageSlot component = gameObject.GetComponent<Mothership.GarageSlot>();
                component.buttonBroadcaster.listener = this._garageView.transform;
                component.toggleButtonBroadcaster.listenerParent = this._garageView.transform;
                this._slots.Add(component);
                i++;
            }
            return;
        }
        if (num4 < this._slots.Count)
        {
            int num7 = this._slots.Count - num4;
            for (int j = 0; j < num7; j++)
            {
                UnityEngine.Object.Destroy(this._slots[this._slots.Count - 1].gameObject);
                this._slots.RemoveAt(this._slots.Count - 1);
            }
        }
    }

    private void UpdateScrollOffset()
    {
        if (this._loadouts == null)
        {
            return;
        }
        // Two extra items follow the loadouts, the add slot and the buy slot. The furthest offset
        // is that total minus the slot count, and never below zero.
        int num = this._loadouts.Count + 2;
        int count = this._slots.Count;
        if (count == 0)
        {
            return;
        }
        int num2 = 0;
        int num3 = num - count;
        if (num3 < 0)
        {
            num3 = 0;
        }
        // Recentring example: 10 loadouts and 7 slots give 12 items and a maximum offset of 5.
        // With the selection at index 6, the offset becomes 6 - 3 = 3, which puts the selection in
        // the middle slot.
        if (this._scrollOffset == -1)
        {
            int num4 = count / 2;
            this._scrollOffset = (int)this._selectedIndex - num4;
        }
        this._scrollOffset = UnityEngine.Mathf.Clamp(this._scrollOffset, num2, num3);
        if (this._updatingSlider)
        {
            // The slider receives the offset as a fraction of the range, 3 / 5 = 0.6 in that
            // example, or 0 when nothing can scroll.
            this._garageView.ForceUpdateSliderValue((num3 > num2) ? ((float)(this._scrollOffset - num2) / (float)(num3 - num2)) : 0f);
        }
    }

    private UnityEngine.Vector3 GetFirstSlotPosition()
    {
        int num = this._loadouts.Count + 2;
        int count = this._slots.Count;
        UnityEngine.Vector3 localPosition = this._garageView.garageSlotPosition.localPosition;
        float num2 = (float)this._garageView.garageSlotWidthSpriteHelper.width;
        float num3 = (float)this._garageView.Margin;
        // Shifts the row left by half the slots in use, so with 7 slots the fourth slot sits on
        // the anchor. When every item fits, the item count is used instead.
        if (count < num)
        {
            localPosition.x -= (float)(count / 2) * (num2 + num3);
        }
        else
        {
            localPosition.x -= (float)(num / 2) * (num2 + num3);
        }
        return localPosition;
    }

    private void UpdateArrows(UnityEngine.Vector3 position, int i)
    {
        int num = this._loadouts.Count + 2;
        int count = this._slots.Count;
        if (count < num)
        {
            float num2 = (float)this._garageView.garageSlotWidthSpriteHelper.width;
            float num3 = (float)this._garageView.Margin;
            float num4 = (float)this._garageView.arrowSprite.width;
            UnityEngine.Vector3 position2 = position;
            position2.x -= num2 / 2f;
            position2.x -= num4 / 2f;
            // The left arrow sits half a slot plus half an arrow left of the first slot and is
            // active only while the offset is not zero. The right arrow sits the same distance
            // right of slot i - 1.
            bool isLeftArrowActive = this._scrollOffset != 0;
            this._garageView.SetLeftArrowActive(position2, isLeftArrowActive);
            position.x += (num2 + num3) * (float)(i - 1);
            UnityEngine.Vector3 position3 = position;
            position3.x += num2 / 2f;
            position3.x += num4 / 2f;
            this._garageView.SetRightArrowActive(position3);
            return;
        }
        this._garageView.HideArrows();
    }

    public void OnActiveLoadoutChanged(uint activeLoadoutNumber, ItemSlotData cubeLoadout)
    {
        this._activeLoadoutNumber = activeLoadoutNumber;
        int num = this.FindLoadoutIndex(activeLoadoutNumber);
        this._selectedIndex = (uint)num;
        this.RefreshSlots();
    }

    private int GetVisibleLoadoutCount()
    {
        int num = 2 + this._loadouts.Count;
        int count = this._slots.Count;
        int num2 = 0;
        int num3 = num - count;
        if (num3 < 0)
        {
            num3 = 0;
        }
        // Repeats the recentring and clamping of UpdateScrollOffset, then counts loadouts from the
        // offset. For example, 10 loadouts at offset 5 show 5, leaving 2 of 7 slots for the add
        // and buy objects.
        if (this._scrollOffset == -1)
        {
            int num4 = count / 2;
            this._scrollOffset = (int)this._selectedIndex - num4;
        }
        this._scrollOffset = UnityEngine.Mathf.Max(this._scrollOffset, num2);
        this._scrollOffset = UnityEngine.Mathf.Min(this._scrollOffset, num3);
        int num5 = this._loadouts.Count - this._scrollOffset;
        return UnityEngine.Mathf.Min(num5, this._slots.Count);
    }

    private int ShowLoadoutSlots(UnityEngine.Vector3 position, int maxLoops)
    {
        int num = 0;
        int i = 0;
        int num2 = 0;
        float num3 = (float)this._garageView.garageSlotWidthSpriteHelper.width;
        float num4 = (float)this._garageView.Margin;
        while (num2 < maxLoops)
        {
            this._slots[i].gameObject.SetActive(true);
            this._slots[i].gameObject.transform.localPosition = position;
            this._slots[i].gameObject.transform.localScale = UnityEngine.Vector3.one;
            // Slot i shows loadout _scrollOffset + loop count and is marked active when that index
            // is the selection.
            int num5 = this._scrollOffset + num2;
            ItemSlotData cubeLoadout = this._loadouts[num5];
            bool active = num5 == (int)this._selectedIndex;
            if (active)
            {
                this._selectedSlotIndex = i;
            }
            this._slots[i].SetData(cubeLoadout, active, num5);
            this.thumbnailLoader.RequestThumbnail(cubeLoadout.slotIdentifier);
            position.x += num3 + num4;
            num++;
            i++;
            // The wrap only matters when every slot holds a loadout. It then sends HideUnusedSlots
            // back to 0 with nothing left to hide.
            i %= this._slots.Count;
            num2++;
        }
        // Slots past the last loadout are deactivated, including the places taken by the view's
        // separate add and buy objects.
        this.HideUnusedSlots(num2, i);
        return num;
    }

    private void HideUnusedSlots(int loopCount, int i)
    {
        while (loopCount < this._slots.Count)
        {
            this._slots[i].gameObject.SetActive(false);
            i++;
            i %= this._slots.Count;
            loopCount++;
        }
    }

    private int ShowAddSlot(UnityEngine.Vector3 position, int i)
    {
        // The add object appears only if a slot position is left after the loadouts, and the buy
        // object only if one more is left after that.
        if (i < this._slots.Count)
        {
            this._garageView.ShowAddNewGarageSlotObject(position, i);
            i++;
        }
        else
        {
            this._garageView.HideAddNewGarageSlotObject();
        }
        return i;
    }

    private int ShowBuySlot(UnityEngine.Vector3 position, int i)
    {
        if (i < this._slots.Count)
        {
            this._garageView.ShowBuyNewRobotSlotObject(position, i);
            i++;
        }
        else
        {
            this._garageView.HideBuyNewRobotSlotObject();
        }
        return i;
    }

    private void RefreshSlots()
    {
        if (this._loadouts == null || this._loadouts.Count == 0)
        {
            return;
        }
        this.UpdateScrollOffset();
        UnityEngine.Vector3 position = this.GetFirstSlotPosition();
        int maxLoops = this.GetVisibleLoadoutCount();
        int num = this.ShowLoadoutSlots(position, maxLoops);
        // Vector3 is a struct, so the add object, the buy object and the arrows all receive the
        // first slot's position plus a slot index, not the position that ShowLoadoutSlots
        // advanced.
        num = this.ShowAddSlot(position, num);
        num = this.ShowBuySlot(position, num);
        this.UpdateArrows(position, num);
    }

    private bool HasScreenSizeChanged()
    {
        if (UnityEngine.Screen.width != this._lastScreenWidth || UnityEngine.Screen.height != this._lastScreenHeight)
        {
            this._lastScreenWidth = UnityEngine.Screen.width;
            this._lastScreenHeight = UnityEngine.Screen.height;
            return true;
        }
        return false;
    }

    private void OnSliderChanged()
    {
        if (this._updatingSlider)
        {
            return;
        }
        int num = 2 + this._loadouts.Count;
        int count = this._slots.Count;
        int num2 = num - count;
        // The slider value maps linearly onto the offset range and is rounded: value 0.6 with 12
        // items and 7 slots gives 3. RefreshSlots then clamps the result.
        float num3 = 0f + UIProgressBar.current.value * (float)num2;
        int num4 = UnityEngine.Mathf.RoundToInt(num3);
        this._scrollOffset = num4;
        this.RefreshSlots();
    }

    private void OnRightArrow()
    {
        this._updatingSlider = true;
        if (this._scrollOffset < this._loadouts.Count - 1)
        {
            this._scrollOffset++;
        }
        this.RefreshSlots();
        this._updatingSlider = false;
    }

    private void OnThumbnailReady(UniqueSlotIdentifier uniqueSlotIdentifier, UnityEngine.Texture2D thumbNail)
    {
        // A null texture is ignored. Otherwise each visible loadout with a matching slot
        // identifier gets the thumbnail, and loadouts scrolled out of view are skipped.
        if (thumbNail == null)
        {
            return;
        }
        int num = this.GetVisibleLoadoutCount();
        for (int i = 0; i < num; i++)
        {
            int index = 0;
            int num2 = 0;
            this.GetSlotAndLoadoutIndex(i, out index, out num2);
            if (this._loadouts[num2].slotIdentifier.Equals(uniqueSlotIdentifier))
            {
                this._slots[index].ShowThumbnail(thumbNail);
            }
        }
    }

    private void GetSlotAndLoadoutIndex(int iterPos, out int slotIter, out int listIter)
    {
        slotIter = -1;
        listIter = -1;
        int num = 2 + this._loadouts.Count;
        int count = this._slots.Count;
        int num2 = 0;
        int num3 = num - count;
        if (num3 < 0)
        {
            num3 = 0;
        }
        if (this._scrollOffset == -1)
        {
            int num4 = count / 2;
            this._scrollOffset = (int)this._selectedIndex - num4;
        }
        this._scrollOffset = UnityEngine.Mathf.Clamp(this._scrollOffset, num2, num3);
        int num5 = this.GetVisibleLoadoutCount();
        int num6 = 0;
        for (int i = 0; i < num5; i++)
        {
            // Walks visible positions in step with ShowLoadoutSlots, so position p maps to loadout
            // _scrollOffset + p and to slot p modulo the slot count. Both outputs stay -1 if p is
            // not visible.
            int num7 = this._scrollOffset + i;
            if (iterPos == i)
            {
                listIter = num7;
                slotIter = num6;
                break;
            }
            num6++;
            num6 %= this._slots.Count;
        }
    }

    public void UpdateLoadouts(Svelto.DataStructures.FasterList<ItemSlotData> cubeLoadoutList, uint loadoutNumber)
    {
        this._loadouts = cubeLoadoutList;
        this._activeLoadoutNumber = loadoutNumber;
        int num = this.FindLoadoutIndex(loadoutNumber);
        // Shifts the offset by as much as the selection moved in the new list, which keeps it in
        // the same slot. For example, a selection moving from index 5 to 4 lowers the offset from
        // 3 to 2.
        int num2 = (int)this._selectedIndex - num;
        this._selectedIndex = (uint)num;
        this._scrollOffset -= num2;
        int num3 = UnityEngine.Mathf.Max(1, cubeLoadoutList.Count + 2);
        this._garageView.SetScrollSpeed(10f / (float)num3);
        this._updatingSlider = true;
        this.RefreshSlots();
        this._updatingSlider = false;
    }

    private string GetActiveLoadoutName()
    {
        string result = string.Empty;
        for (int i = 0; i < this._loadouts.Count; i++)
        {
            if (this._loadouts[i].id == this._activeLoadoutNumber)
            {
                result = this._loadouts[i].displayName;
                break;
            }
        }
        return result;
    }

    public uint GetSelectedIndex()
    {
        return this._selectedIndex;
    }

    public void Show()
    {
        // Resetting the offset to -1 makes the next refresh recentre on the selected loadout; Show
        // itself does not refresh.
        this._scrollOffset = -1;
        this._garageView.Show();
    }

    public void Hide()
    {
        this._garageView.Hide();
    }
}
