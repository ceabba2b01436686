/*
 * Holds several unrelated pieces of client code. ClanViewModel keeps a sorted array of clan member
 * rows, fills it from a service request chosen by the current view mode, and patches it in place
 * when brawlModel messages arrive, notifying its refresh listeners after each change.
 * ReferenceValue and BoxedValue are value slots that copy from another TypedValueBase by switching
 * on the source's GetIndex code. GenericInfoPresenter lays out a one- or two-button dialogue from
 * ErrorDialogData, and EnemyRadarNotifier passes radar add, change, remove and update events on to
 * subscribers. InputBindingBuilder reads Rewired's first player and its mapping tables to list
 * mouse and joystick element names, map display names back to element names, and build binding
 * slots for each category.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using Rewired;
using Svelto.DataStructures;
using Svelto.ServiceLayer;
using UnityEngine;

/// <summary>
/// Serves clan member rows by index to a list view. SetViewMode must be called before LoadHeaders
/// or LoadHeadersRoutine, because the mode decides which request runs. Until a load succeeds,
/// members stays null and every message handler ignores incoming updates.
/// </summary>
internal sealed class ClanViewModel : RequestHandlerBase, IClanViewModel
{
    /// <summary>
    /// Rows are re-sorted by sorter after every rebuild or patch. The field is null until
    /// PopulateMembers first runs, and all the handlers test for null before reading it.
    /// </summary>
    private ClanMemberSortingData[] members;
    private ServiceContainer serviceContainer;
    private SquadRoster clanDetails;
    private BrawlModel brawlModel;
    private System.Action onChanged;
    private System.Action<int> onMemberChanged;
    /// <summary>
    /// Read only in AnotherClan mode, where LoadHeaders passes it into the request.
    /// </summary>
    private string clanName = string.Empty;
    private Mothership.ClanViewMode viewMode = Mothership.ClanViewMode.NoClan;
    private Mothership.PlayerCategorySorter sorter = new Mothership.PlayerCategorySorter();
    /// <summary>
    /// Role of the local user in the shown clan, copied into every row. PopulateMembers resets it
    /// to Member and raises it only in YourClan mode when a member's name matches the signed-in
    /// username. OnMembersReceived reuses whatever value is left from the last populate.
    /// </summary>
    private ClanRole localRole = ClanRole.Officer;

    public ClanViewModel(ServiceContainer serviceContainer, BrawlModel brawlModel)
    {
        this.serviceContainer = serviceContainer;
        this.brawlModel = brawlModel;
        SubscribeToMessages();
    }

    /// <summary>
    /// Synchronized makes this method lock the instance while the multicast delegate is combined,
    /// so it cannot run at the same time as the other listener methods.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddRefreshListener(System.Action listener)
    {
        onChanged += listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveRefreshListener(System.Action listener)
    {
        onChanged -= listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddValueChangedListener(System.Action<int> listener)
    {
        onMemberChanged += listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveValueChangedListener(System.Action<int> listener)
    {
        onMemberChanged -= listener;
    }

    /// <summary>
    /// Reports the row count, or 0 before any load. ConvertKeyToType uses this value as the
    /// exclusive upper bound for valid indices.
    /// </summary>
    public override int GetPriority()
    {
        return members?.GetLength(0) ?? 0;
    }

    /// <summary>
    /// Registers five brawlModel handlers. Each one edits the existing members array, so a message
    /// that arrives before the first load changes nothing and is not kept for later.
    /// </summary>
    private void SubscribeToMessages()
    {
        // Overwrites the avatar on every row with the new clan avatar, then notifies listeners. No
        // re-sort is done here.
        brawlModel.Subscribe<ClanAvatarUpdate, SocialServiceLayer.ClanInfo>(clanInfo =>
        {
            if (members != null)
            {
                for (int i = 0; i < members.Length; i++)
                {
                    members[i].avatar = clanInfo.ClanAvatar;
                }
                SafeEvent.SafeRaise(onChanged);
            }
        }, null);
        // Finds the first row whose member name equals pair.Name and stores pair.Index as that
        // member's season XP. It re-sorts and notifies even when no name matched.
        brawlModel.Subscribe<MemberStatusRequest, NameIndexPair>(pair =>
        {
            if (members != null)
            {
                for (int i = 0; i < members.Length; i++)
                {
                    ClanMemberEntry member = members[i].member;
                    if (member.Name == pair.Name)
                    {
                        member.SetSeasonXp(pair.Index);
                        break;
                    }
                }
                SortMembers();
                SafeEvent.SafeRaise(onChanged);
            }
        }, null);
        // The status's Message field carries the member name to match. Only the nullable fields
        // that hold values are applied, so one message can update online state, role, or both.
        brawlModel.Subscribe<MembersSortedMessage, ClanMemberEntry[], AuthResult>((entries, status) =>
        {
            if (members != null)
            {
                for (int i = 0; i < members.Length; i++)
                {
                    ClanMemberEntry member = members[i].member;
                    if (member.Name == status.Message)
                    {
                        if (status.IsValid.HasValue)
                        {
                            member.SetIsOnline(status.IsValid.Value);
                        }
                        if (status.Status.HasValue)
                        {
                            member.SetRole(status.Status.Value);
                        }
                        break;
                    }
                }
                SortMembers();
                SafeEvent.SafeRaise(onChanged);
            }
        }, null);
        // Full load messages and refresh messages both rebuild the rows through the same handler.
        brawlModel.Subscribe<MembersLoadRequest, ClanMemberEntry[], ClanMemberEntry>(OnMembersReceived, null);
        brawlModel.Subscribe<MembersRefreshRequest, ClanMemberEntry[], ClanMemberEntry>(OnMembersReceived, null);
    }

    /// <summary>
    /// Rebuilds every row from the received entries. Each new row reuses the avatar held by the old
    /// first row and the current localRole, and gets the own-clan flag set to true whatever
    /// viewMode is. The array is then re-sorted and listeners are notified. Nothing happens if no
    /// load has run yet.
    /// </summary>
    private void OnMembersReceived(ClanMemberEntry[] entries, ClanMemberEntry entry)
    {
        if (members != null)
        {
            byte[] avatar = members[0].avatar;
            members = new ClanMemberSortingData[entries.Length];
            for (int i = 0; i < entries.Length; i++)
            {
                members[i] = new ClanMemberSortingData(entries[i], localRole, true, avatar);
            }
            SortMembers();
            SafeEvent.SafeRaise(onChanged);
        }
    }

    /// <summary>
    /// Only stores the mode and the name. Nothing reloads until LoadHeaders or LoadHeadersRoutine
    /// is called.
    /// </summary>
    public void SetViewMode(Mothership.ClanViewMode mode, string name)
    {
        clanName = name;
        viewMode = mode;
    }

    /// <summary>
    /// Returns the row at index as T. A negative index throws ConfigurationException2. An index at
    /// or past the count throws ClanIndexException, except before any load, when it returns
    /// default. Any T other than ClanMemberSortingData yields default(T) without a lookup. Example:
    /// with 3 rows, index 2 returns the third sorted row and index 3 throws.
    /// </summary>
    public override T ConvertKeyToType<T>(int index)
    {
        T result = default(T);
        int num = index;
        if (num < 0)
        {
            throw new ConfigurationException2(index, GetType().Name);
        }
        if (index >= GetPriority())
        {
            if (members == null)
            {
                return default(T);
            }
            throw new ClanIndexException(index, GetType().Name);
        }
        if (typeof(T) == typeof(ClanMemberSortingData))
        {
            ClanMemberSortingData value = members[index];
            try
            {
                // T is exactly the value's own type here, so the conversion hands the value back
                // unchanged. The catch turns any failure into default(T).
                result = (T)Convert.ChangeType(value, typeof(T));
            }
            catch
            {
                return default(T);
            }
        }
        return result;
    }

    /// <summary>
    /// Sends at most one request, chosen by viewMode. YourClan and AnotherClan fetch a member
    /// snapshot, while NoClan completes at once. On success the rows are rebuilt, onComplete runs
    /// inside PopulateMembers, and only then is onChanged invoked. On failure only onError runs, so
    /// onComplete is never called.
    /// </summary>
    public override void LoadHeaders(System.Action onComplete, Action<ServiceBehaviour> onError)
    {
        if (viewMode == Mothership.ClanViewMode.YourClan)
        {
            ((IServiceRequestFactory)serviceContainer).Create<YourClanRequest>().SetAnswer(new ServiceAnswer<ClanMemberSnapshot>(snapshot =>
            {
                PopulateMembers(snapshot, onComplete);
                onChanged();
            }, (System.Action<ServiceBehaviour>)delegate (ServiceBehaviour behaviour)
            {
                onError(behaviour);
            })).Execute();
        }
        if (viewMode == Mothership.ClanViewMode.AnotherClan)
        {
            AnotherClanRequest request = ((IServiceRequestFactory)serviceContainer).Create<AnotherClanRequest>();
            // The name stored by SetViewMode selects which clan the request fetches.
            request.Inject(clanName);
            request.SetAnswer(new ServiceAnswer<ClanMemberSnapshot>(snapshot =>
            {
                PopulateMembers(snapshot, onComplete);
                onChanged();
            }, (System.Action<ServiceBehaviour>)delegate (ServiceBehaviour behaviour)
            {
                onError(behaviour);
            })).Execute();
        }
        if (viewMode == Mothership.ClanViewMode.NoClan)
        {
            onComplete();
        }
    }

    /// <summary>
    /// Coroutine that starts the header load and the clan-details request together, then yields
    /// once per frame until both report back. The details count as pending only in YourClan mode.
    /// In the other modes the details request is still sent and its roster is still stored, but the
    /// wait does not depend on it.
    /// </summary>
    public override IEnumerator LoadHeadersRoutine()
    {
        bool headersLoaded = false;
        bool detailsLoaded = viewMode != Mothership.ClanViewMode.YourClan;
        LoadHeaders(delegate
        {
            headersLoaded = true;
        }, delegate (ServiceBehaviour behaviour)
        {
            headersLoaded = true;
            ErrorReporter2.ShowError(behaviour);
        });
        RequestClanDetails(delegate (SquadRoster roster)
        {
            clanDetails = roster;
            detailsLoaded = true;
        }, delegate (ServiceBehaviour behaviour)
        {
            detailsLoaded = true;
            ErrorReporter2.ShowError(behaviour);
        });
        // yield return null resumes on the next frame. The error callbacks also set the flags
        // after showing the error, so a failed request ends the wait the same way a success does.
        while (!headersLoaded || !detailsLoaded)
        {
            yield return null;
        }
    }

    public void SetClanDetails(SquadRoster roster)
    {
        clanDetails = roster;
    }

    public SquadRoster GetClanDetails()
    {
        return clanDetails;
    }

    /// <summary>
    /// Creates a ClanInfoRequest4 and passes the resulting SquadRoster, or the failure, straight to
    /// the given callbacks.
    /// </summary>
    private void RequestClanDetails(System.Action<SquadRoster> onSuccess, Action<ServiceBehaviour> onError)
    {
        ClanInfoRequest4 request = ((IServiceRequestFactory)serviceContainer).Create<ClanInfoRequest4>();
        request.SetAnswer(new ServiceAnswer<SquadRoster>(onSuccess, onError));
        request.Execute();
    }

    /// <summary>
    /// In YourClan mode, localRole is taken from the snapshot entry whose name equals the signed-in
    /// username, and the last match wins. The method then builds one row per snapshot member with
    /// the clan's avatar, sorts them, and calls onDone. Viewing another clan leaves the role at
    /// Member.
    /// </summary>
    private void PopulateMembers(ClanMemberSnapshot snapshot, System.Action onDone)
    {
        localRole = ClanRole.Member;
        bool isOwnClan = viewMode == Mothership.ClanViewMode.YourClan;
        if (isOwnClan)
        {
            for (int i = 0; i < snapshot.members.Length; i++)
            {
                if (snapshot.members[i].Name == Authentication.User.Instance().Username)
                {
                    localRole = snapshot.members[i].GetRole();
                }
            }
        }
        members = new ClanMemberSortingData[snapshot.members.Length];
        for (int i = 0; i < snapshot.members.Length; i++)
        {
            members[i] = new ClanMemberSortingData(snapshot.members[i], localRole, isOwnClan, snapshot.clanInfo.ClanAvatar);
        }
        SortMembers();
        onDone();
    }

    /// <summary>
    /// Sorts in place, using PlayerCategorySorter as the comparer. Every caller sorts before
    /// notifying listeners, so readers that go by index see the sorted order.
    /// </summary>
    private void SortMembers()
    {
        Array.Sort(members, sorter);
    }
}

/// <summary>
/// Value slot that holds a reference to another TypedValueBase. Its GetIndex code is 0, and
/// CopyFrom accepts only sources that report that same code.
/// </summary>
internal sealed class ReferenceValue : ValueSlotBase
{
    private TypedValueBase inner;

    public TypedValueBase GetInner()
    {
        return inner;
    }

    public void SetInner(TypedValueBase value)
    {
        inner = value;
    }

    public override int GetIndex()
    {
        return 0;
    }

    /// <summary>
    /// Copies the value type first, then the inner reference. The inner value is shared, not
    /// cloned. A source with any other index code throws ArgumentOutOfRangeException.
    /// </summary>
    public override TypedValueBase CopyFrom(TypedValueBase source)
    {
        SetValueType(source.GetValueType());
        int num = source.GetIndex();
        if (num == 0)
        {
            SetInner(((ReferenceValue)source).GetInner());
        }
        else
        {
            throw new ArgumentOutOfRangeException();
        }
        return this;
    }

    /// <summary>
    /// The clone points at the same inner object as this slot.
    /// </summary>
    public override TypedValueBase Clone()
    {
        ReferenceValue copy = new ReferenceValue();
        copy.SetInner(GetInner());
        copy.SetValueType(GetValueType());
        return copy;
    }
}

/// <summary>
/// Value slot that accepts only null or boxed value types. A reference-type object makes the
/// constructor and SetValue2 throw ArgumentException. Its GetIndex code is 5.
/// </summary>
internal sealed class BoxedValue : TypedValueBase
{
    private object value;

    public BoxedValue(object value)
    {
        if (value != null && !(value is ValueType))
        {
            throw new ArgumentException();
        }
        this.value = value;
    }

    public object GetValue2()
    {
        return value;
    }

    public void SetValue2(object newValue)
    {
        if (newValue != null && !(newValue is ValueType))
        {
            throw new ArgumentException();
        }
        value = newValue;
    }

    public override object GetValue()
    {
        return GetValue2();
    }

    public override void SetValue(object newValue)
    {
        SetValue2(newValue);
    }

    public override int GetIndex()
    {
        return 5;
    }

    /// <summary>
    /// Copies from another slot according to its index code. Code 16 reads through
    /// BoxedValueData.GetValue4, and any other unlisted code goes through the source's GetValue.
    /// Every path then passes through SetValue2, so that method's reference-type check still
    /// applies.
    /// </summary>
    public override TypedValueBase CopyFrom(TypedValueBase source)
    {
        SetValueType(source.GetValueType());
        switch (source.GetIndex())
        {
            case 5:
            {
                // With nothing boxed yet, the source's object is taken over directly.
                if (GetValue2() == null)
                {
                    SetValue2(((BoxedValue)source).GetValue2());
                    break;
                }
                object obj = ((BoxedValue)source).GetValue2();
                Type type = GetValue2().GetType();
                // Fields are copied only when the current value is a non-primitive, non-enum type
                // that accepts the source's object. Example: two boxed Vector3 values have x, y
                // and z copied one by one into the existing box. A boxed int is primitive, so it
                // is simply replaced.
                if (obj != null && !type.IsPrimitive && !type.IsEnum && type.IsAssignableFrom(obj.GetType()))
                {
                    // FieldInfo.SetValue on the boxed object writes into that same box, so any
                    // holder of the box sees the new field values. The flags include non-public
                    // and inherited instance fields.
                    FieldInfo[] fields = type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy | BindingFlags.GetField | BindingFlags.SetField);
                    foreach (FieldInfo fieldInfo in fields)
                    {
                        fieldInfo.SetValue(GetValue2(), fieldInfo.GetValue(obj));
                    }
                }
                else
                {
                    SetValue2(obj);
                }
                break;
            }
            case 16:
                SetValue2(((BoxedValueData)source).GetValue4());
                break;
            default:
                SetValue2(source.GetValue());
                break;
        }
        return this;
    }

    /// <summary>
    /// The clone starts with the same object reference that this slot holds.
    /// </summary>
    public override TypedValueBase Clone()
    {
        BoxedValue copy = new BoxedValue(value);
        copy.SetValueType(GetValueType());
        return copy;
    }
}

/// <summary>
/// Drives a GenericInfoDialogue. The constructor records the OK button's local position and the
/// highlight's right-anchor offset, so each Show can restore the two-button layout after a centered
/// one-button layout.
/// </summary>
internal sealed class GenericInfoPresenter
{
    private Vector3 centeredPosition;
    private Vector3 okButtonPosition;
    private float highlightOffset;
    private Mothership.GenericInfoDialogue dialogue;
    private bool isShowing;

    public GenericInfoPresenter(Mothership.GenericInfoDialogue dialogue)
    {
        this.dialogue = dialogue;
        okButtonPosition = this.dialogue.okButton.transform.localPosition;
        highlightOffset = this.dialogue.okButtonHighlight.rightAnchor.absolute;
    }

    public bool IsVisible()
    {
        return isShowing;
    }

    private void SetShowing(bool newShowing)
    {
        isShowing = newShowing;
    }

    /// <summary>
    /// Fills the texts and click actions from data, and prefixes the title with a fixed string.
    /// When the second-button text is null or empty, the OK button moves to x = 0, the highlight's
    /// right anchor offset becomes 0, and the cancel button is disabled and hidden. Otherwise the
    /// saved position and offset are restored and the cancel label is set. Example: a saved
    /// position of (120, -40, 0) becomes (0, -40, 0) for a single button.
    /// </summary>
    public void Show(ErrorDialogData data)
    {
        dialogue.graphicHolder.SetActive(true);
        SetShowing(true);
        dialogue.title.text = ObfuscatedStrings.GetString(1517084273) + data.GetTitle();
        dialogue.bodyText.text = data.GetMessage();
        dialogue.okButtonText.text = data.GetButtonText();
        centeredPosition = okButtonPosition;
        centeredPosition.x = 0f;
        bool hasCancel = true;
        if (data.GetSecondButtonText() == null || data.GetSecondButtonText().CompareTo(string.Empty) == 0)
        {
            dialogue.okButton.transform.localPosition = centeredPosition;
            dialogue.okButtonHighlight.rightAnchor.Set(1f, 0f);
            hasCancel = false;
        }
        else
        {
            dialogue.okButton.transform.localPosition = okButtonPosition;
            dialogue.cancelButtonText.text = data.GetSecondButtonText();
            dialogue.okButtonHighlight.rightAnchor.Set(1f, highlightOffset);
        }
        dialogue.cancelButton.enabled = hasCancel;
        dialogue.cancelButton.gameObject.SetActive(hasCancel);
        dialogue.okButton.onClicked = data.GetButtonAction();
        // Both click actions are assigned, even when the cancel button is hidden.
        dialogue.cancelButton.onClicked = data.GetSecondButtonAction();
    }

    /// <summary>
    /// Hides only the graphic holder. Texts and actions stay in place until the next Show
    /// overwrites them.
    /// </summary>
    public void Hide()
    {
        dialogue.graphicHolder.SetActive(false);
        SetShowing(false);
    }
}

/// <summary>
/// Pair of floats with no checks. Nothing here enforces Min &lt;= Max.
/// </summary>
internal struct FloatRange
{
    public float Min;
    public float Max;

    /// <summary>
    /// The damage argument goes into Min and effectiveRange goes into Max.
    /// </summary>
    public FloatRange(float damage, float effectiveRange)
    {
        Min = damage;
        Max = effectiveRange;
    }
}

/// <summary>
/// Event hub for enemy radar entries keyed by an int id. Each delegate starts as an empty delegate,
/// so the Raise methods can invoke it without a null check. Removing every subscriber still leaves
/// that empty handler in place. Tick has an empty body.
/// </summary>
internal sealed class EnemyRadarNotifier : Svelto.Ticker.ITickable, Svelto.Ticker.ITickableBase
{
    private System.Action<int, CubeEnemyRadar> onAdded;
    private System.Action<int, bool, CubeEnemyRadar> onChanged;
    private System.Action<int, CubeEnemyRadar> onRemoved;
    private System.Action<int, CubeEnemyRadar> onUpdated;

    public EnemyRadarNotifier()
    {
        onAdded = delegate
        {
        };
        onChanged = delegate
        {
        };
        onRemoved = delegate
        {
        };
        onUpdated = delegate
        {
        };
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void SubscribeAdded(System.Action<int, CubeEnemyRadar> listener)
    {
        onAdded += listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void UnsubscribeAdded(System.Action<int, CubeEnemyRadar> listener)
    {
        onAdded -= listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void SubscribeChanged(System.Action<int, bool, CubeEnemyRadar> listener)
    {
        onChanged += listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void UnsubscribeChanged(System.Action<int, bool, CubeEnemyRadar> listener)
    {
        onChanged -= listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void SubscribeRemoved(System.Action<int, CubeEnemyRadar> listener)
    {
        onRemoved += listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void UnsubscribeRemoved(System.Action<int, CubeEnemyRadar> listener)
    {
        onRemoved -= listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void SubscribeUpdated(System.Action<int, CubeEnemyRadar> listener)
    {
        onUpdated += listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void UnsubscribeUpdated(System.Action<int, CubeEnemyRadar> listener)
    {
        onUpdated -= listener;
    }

    /// <summary>
    /// Raises synchronously on the caller's thread, without taking the lock that the subscribe
    /// methods use.
    /// </summary>
    public void RaiseAdded(int id, CubeEnemyRadar cubeEnemyRadar)
    {
        onAdded(id, cubeEnemyRadar);
    }

    public void RaiseChanged(int id, bool isSelected, CubeEnemyRadar cubeEnemyRadar)
    {
        onChanged(id, isSelected, cubeEnemyRadar);
    }

    public void RaiseRemoved(int id, CubeEnemyRadar cubeEnemyRadar)
    {
        onRemoved(id, cubeEnemyRadar);
    }

    public void RaiseUpdated(int id, CubeEnemyRadar cubeEnemyRadar)
    {
        onUpdated(id, cubeEnemyRadar);
    }

    public void Tick(float deltaSec)
    {
    }
}

internal sealed partial class InputBindingBuilder
{
    /// <summary>
    /// Lists the localized names of the mouse axes of Rewired player 0, in Rewired's axis order, by
    /// looking each name up in the string table.
    /// </summary>
    public FasterList<string> GetMouseAxisNames()
    {
        Rewired.Player player = ReInput.players.GetPlayer(0);
        FasterList<string> fasterList = new FasterList<string>();
        for (int i = 0; i < player.controllers.Mouse.AxisElementIdentifiers.Count; i++)
        {
            fasterList.Add(StringTableBase<StringTable>.Instance.GetMouseJoystickString(player.controllers.Mouse.AxisElementIdentifiers[i].name));
        }
        return fasterList;
    }

    /// <summary>
    /// Lists every mouse element. Each axis element yields two entries, made from two fixed format
    /// templates around its localized name, and every other element yields its localized name once.
    /// So a mouse with 2 axes and 3 buttons gives 7 entries.
    /// </summary>
    public FasterList<string> GetMouseButtonNames()
    {
        Rewired.Player player = ReInput.players.GetPlayer(0);
        FasterList<string> fasterList = new FasterList<string>();
        for (int i = 0; i < player.controllers.Mouse.ElementIdentifiers.Count; i++)
        {
            string mouseJoystickString = StringTableBase<StringTable>.Instance.GetMouseJoystickString(player.controllers.Mouse.ElementIdentifiers[i].name);
            if (player.controllers.Mouse.ElementIdentifiers[i].elementType == Rewired.ControllerElementType.Axis)
            {
                fasterList.Add(string.Format(ObfuscatedStrings.GetString(1517071779), mouseJoystickString));
                fasterList.Add(string.Format(ObfuscatedStrings.GetString(1517071767), mouseJoystickString));
                continue;
            }
            fasterList.Add(mouseJoystickString);
        }
        return fasterList;
    }

    /// <summary>
    /// Maps the display strings produced by GetMouseAxisNames and GetMouseButtonNames back to
    /// Rewired element names. Axis entries apply the same templates to the raw name that were
    /// applied to the localized one. Dictionary.Add throws ArgumentException if two elements
    /// produce the same display string.
    /// </summary>
    public Dictionary<string, string> GetMouseNameMap()
    {
        string text = string.Empty;
        Dictionary<string, string> dictionary = new Dictionary<string, string>();
        Rewired.Player player = ReInput.players.GetPlayer(0);
        text = string.Empty;
        for (int i = 0; i < player.controllers.Mouse.AxisElementIdentifiers.Count; i++)
        {
            text = player.controllers.Mouse.AxisElementIdentifiers[i].name;
            dictionary.Add(StringTableBase<StringTable>.Instance.GetMouseJoystickString(text), text);
        }
        for (int i = 0; i < player.controllers.Mouse.ElementIdentifiers.Count; i++)
        {
            text = player.controllers.Mouse.ElementIdentifiers[i].name;
            string mouseJoystickString = StringTableBase<StringTable>.Instance.GetMouseJoystickString(text);
            if (player.controllers.Mouse.ElementIdentifiers[i].elementType == Rewired.ControllerElementType.Axis)
            {
                dictionary.Add(string.Format(ObfuscatedStrings.GetString(1517071779), mouseJoystickString), string.Format(ObfuscatedStrings.GetString(1517071779), text));
                dictionary.Add(string.Format(ObfuscatedStrings.GetString(1517071767), mouseJoystickString), string.Format(ObfuscatedStrings.GetString(1517071767), text));
            }
            else
            {
                dictionary.Add(mouseJoystickString, text);
            }
        }
        return dictionary;
    }

    /// <summary>
    /// Raw, unlocalized axis names of every joystick of player 0, appended joystick by joystick.
    /// The same name repeats if two joysticks share it.
    /// </summary>
    public FasterList<string> GetJoystickAxisNames()
    {
        Rewired.Player player = ReInput.players.GetPlayer(0);
        FasterList<string> fasterList = new FasterList<string>();
        for (int i = 0; i < player.controllers.Joysticks.Count; i++)
        {
            for (int j = 0; j < player.controllers.Joysticks[i].AxisElementIdentifiers.Count; j++)
            {
                fasterList.Add(player.controllers.Joysticks[i].AxisElementIdentifiers[j].name);
            }
        }
        return fasterList;
    }

    /// <summary>
    /// Axis elements appear twice, each with one of two fixed suffixes, and other elements appear
    /// once. Names are not localized here.
    /// </summary>
    public FasterList<string> GetJoystickButtonNames()
    {
        Rewired.Player player = ReInput.players.GetPlayer(0);
        FasterList<string> fasterList = new FasterList<string>();
        for (int i = 0; i < player.controllers.Joysticks.Count; i++)
        {
            for (int j = 0; j < player.controllers.Joysticks[i].ElementIdentifiers.Count; j++)
            {
                if (player.controllers.Joysticks[i].ElementIdentifiers[j].elementType == Rewired.ControllerElementType.Axis)
                {
                    fasterList.Add(player.controllers.Joysticks[i].ElementIdentifiers[j].name + ObfuscatedStrings.GetString(1517071793));
                    fasterList.Add(player.controllers.Joysticks[i].ElementIdentifiers[j].name + ObfuscatedStrings.GetString(1517071786));
                }
                else
                {
                    fasterList.Add(player.controllers.Joysticks[i].ElementIdentifiers[j].name);
                }
            }
        }
        return fasterList;
    }

    /// <summary>
    /// Keys are localized strings and values are raw names. In the element loop the first suffix is
    /// appended to every element name before the lookup, and axis elements then get both templates
    /// applied to that suffixed name. Duplicate keys across joysticks make Add throw.
    /// </summary>
    public Dictionary<string, string> GetJoystickNameMap()
    {
        Dictionary<string, string> dictionary = new Dictionary<string, string>();
        Rewired.Player player = ReInput.players.GetPlayer(0);
        string text = string.Empty;
        for (int i = 0; i < player.controllers.Joysticks.Count; i++)
        {
            for (int j = 0; j < player.controllers.Joysticks[i].AxisElementIdentifiers.Count; j++)
            {
                text = player.controllers.Joysticks[i].AxisElementIdentifiers[j].name;
                dictionary.Add(StringTableBase<StringTable>.Instance.GetMouseJoystickString(text), text);
            }
            for (int j = 0; j < player.controllers.Joysticks[i].ElementIdentifiers.Count; j++)
            {
                text = player.controllers.Joysticks[i].ElementIdentifiers[j].name + ObfuscatedStrings.GetString(1517071793);
                string mouseJoystickString = StringTableBase<StringTable>.Instance.GetMouseJoystickString(text);
                if (player.controllers.Joysticks[i].ElementIdentifiers[j].elementType == Rewired.ControllerElementType.Axis)
                {
                    dictionary.Add(string.Format(ObfuscatedStrings.GetString(1517071779), mouseJoystickString), string.Format(ObfuscatedStrings.GetString(1517071779), text));
                    dictionary.Add(string.Format(ObfuscatedStrings.GetString(1517071767), mouseJoystickString), string.Format(ObfuscatedStrings.GetString(1517071767), text));
                }
                else
                {
                    dictionary.Add(mouseJoystickString, text);
                }
            }
        }
        return dictionary;
    }

    /// <summary>
    /// Returns the first map of the given controller type in the named category, for the controller
    /// with id 0 of player 0. The Create binding methods accept a null map.
    /// </summary>
    private Rewired.ControllerMap GetFirstMap(Rewired.ControllerType controllerType, string category)
    {
        Rewired.Player player = ReInput.players.GetPlayer(0);
        return player.controllers.maps.GetFirstMapInCategory(controllerType, 0, category);
    }

    /// <summary>
    /// Appends the keyboard, mouse and joystick bindings in that order, keyed by the running slot
    /// count, so one action's three bindings take consecutive keys.
    /// </summary>
    private void AddButtonBindings(ref PlayerSlotData slotData, Rewired.ControllerMap keyboardMap, Rewired.ControllerMap mouseMap, Rewired.ControllerMap joystickMap, Rewired.InputAction inputAction, bool isEditable)
    {
        ControllerBinding value = CreateButtonBinding(keyboardMap, inputAction, isEditable);
        ControllerBinding value2 = CreateButtonBinding(mouseMap, inputAction, isEditable);
        ControllerBinding value3 = CreateButtonBinding(joystickMap, inputAction, isEditable);
        slotData.Slots.Add(slotData.Slots.Count, value);
        slotData.Slots.Add(slotData.Slots.Count, value2);
        slotData.Slots.Add(slotData.Slots.Count, value3);
    }

    /// <summary>
    /// Same order and keying as AddButtonBindings, but each binding carries the given axis
    /// direction.
    /// </summary>
    private void AddAxisBindings(ref PlayerSlotData slotData, Rewired.ControllerMap keyboardMap, Rewired.ControllerMap mouseMap, Rewired.ControllerMap joystickMap, Rewired.InputAction inputAction, Rewired.Pole axisDirection)
    {
        ControllerBinding value = CreateAxisBinding(keyboardMap, inputAction, axisDirection);
        ControllerBinding value2 = CreateAxisBinding(mouseMap, inputAction, axisDirection);
        ControllerBinding value3 = CreateAxisBinding(joystickMap, inputAction, axisDirection);
        slotData.Slots.Add(slotData.Slots.Count, value);
        slotData.Slots.Add(slotData.Slots.Count, value2);
        slotData.Slots.Add(slotData.Slots.Count, value3);
    }

    /// <summary>
    /// With a null map the binding gets null element maps. Button bindings always use the positive
    /// pole.
    /// </summary>
    private ControllerBinding CreateButtonBinding(Rewired.ControllerMap controllerMap, Rewired.InputAction inputAction, bool isEditable)
    {
        IEnumerable<Rewired.ActionElementMap> elementMaps = null;
        if (controllerMap != null)
        {
            elementMaps = controllerMap.GetElementMapsWithAction(inputAction.id);
        }
        return new ControllerBinding(inputAction.id, inputAction.descriptiveName, Rewired.Pole.Positive, elementMaps, controllerMap, inputAction.type, isEditable);
    }

    /// <summary>
    /// Axis bindings are always created as editable.
    /// </summary>
    private ControllerBinding CreateAxisBinding(Rewired.ControllerMap controllerMap, Rewired.InputAction inputAction, Rewired.Pole axisDirection)
    {
        IEnumerable<Rewired.ActionElementMap> elementMaps = null;
        if (controllerMap != null)
        {
            elementMaps = controllerMap.GetElementMapsWithAction(inputAction.id);
        }
        return new ControllerBinding(inputAction.id, inputAction.descriptiveName, axisDirection, elementMaps, controllerMap, inputAction.type, true);
    }

    /// <summary>
    /// Builds one PlayerSlotData per user-assignable map category, keyed by category id. Each axis
    /// action in the category adds six slots: positive, then negative, each as keyboard, mouse and
    /// joystick. Every other action adds three. Example: a category with one axis and two buttons
    /// gets slots 0–5 for the axis and 6–11 for the buttons.
    /// </summary>
    public Dictionary<int, PlayerSlotData> GetPlayerBindings()
    {
        Dictionary<int, PlayerSlotData> bindings = new Dictionary<int, PlayerSlotData>();
        foreach (Rewired.InputMapCategory category in ReInput.mapping.MapCategories)
        {
            if (!category.userAssignable)
            {
                continue;
            }
            PlayerSlotData slotData = new PlayerSlotData();
            slotData.Id = category.id;
            slotData.Name = category.name;
            Rewired.ControllerMap keyboardMap = GetFirstMap(Rewired.ControllerType.Keyboard, category.name);
            Rewired.ControllerMap mouseMap = GetFirstMap(Rewired.ControllerType.Mouse, category.name);
            Rewired.ControllerMap joystickMap = GetFirstMap(Rewired.ControllerType.Joystick, category.name);
            foreach (Rewired.InputAction inputAction in ReInput.mapping.Actions)
            {
                if (inputAction.categoryId != category.id)
                {
                    continue;
                }
                if (inputAction.type == Rewired.InputActionType.Axis)
                {
                    AddAxisBindings(ref slotData, keyboardMap, mouseMap, joystickMap, inputAction, Rewired.Pole.Positive);
                    AddAxisBindings(ref slotData, keyboardMap, mouseMap, joystickMap, inputAction, Rewired.Pole.Negative);
                }
                else
                {
                    AddButtonBindings(ref slotData, keyboardMap, mouseMap, joystickMap, inputAction, inputAction.userAssignable);
                }
            }
            bindings.Add(category.id, slotData);
        }
        return bindings;
    }

    /// <summary>
    /// Any device value not listed falls back to Keyboard.
    /// </summary>
    public static Rewired.ControllerType ToControllerType(InputAssignmentButton.InputDevice type)
    {
        switch (type)
        {
            case InputAssignmentButton.InputDevice.Keyboard:
                return Rewired.ControllerType.Keyboard;
            case InputAssignmentButton.InputDevice.Mouse:
                return Rewired.ControllerType.Mouse;
            case InputAssignmentButton.InputDevice.Joystick:
                return Rewired.ControllerType.Joystick;
            default:
                return Rewired.ControllerType.Keyboard;
        }
    }
}
