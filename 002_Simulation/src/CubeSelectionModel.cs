/*
 * Holds a selection made of cube type, count, level and style, each with a getter, a setter and a
 * listener list that the setter raises. The cube type is static, so its value is shared by all
 * instances while listeners stay per instance. Level changes are gated by the injected
 * PremiumTimeManager: values of 4 and up are stored only when IsPremium returns true. Every event
 * starts as an empty lambda, so setters can raise it with no listener attached.
 */
using System;
using System.Runtime.CompilerServices;
using Svelto.IoC;
using UnityEngine;

internal sealed class CubeSelectionModel : ColorSelectionModel
{
    byte _activeInventoryID;
    int _health;
    float _defaultMass;
    Action<CubeTypeID> _inventoryQuasiModeChangedEvent = (_) => {};
    Action<CubeColor> _styleChangedEvent = (_) => {};
    Action<byte> _activeInventoryIDChangedEvent = (_) => {};
    Action<int> _healthChangedEvent = (_) => {};
    CubeColor _style = new CubeColor(Color.white, Color.white, Color.white, false);
    
    /// <summary>
    /// Static: SetCubeType on one instance changes what every instance returns, but only the
    /// listeners of the instance that set it are told.
    /// </summary>
    static CubeTypeID _inventoryQuasiMode = CubeTypeID.Undefined;
    
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddCubeTypeChanged(Action<CubeTypeID> value)
    {
        _inventoryQuasiModeChangedEvent += value;
    }
    
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveCubeTypeChanged(Action<CubeTypeID> value)
    {
        _inventoryQuasiModeChangedEvent -= value;
    }
    
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddStyleChanged(Action<CubeColor> value)
    {
        _styleChangedEvent += value;
    }
    
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveStyleChanged(Action<CubeColor> value)
    {
        _styleChangedEvent -= value;
    }
    
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddLevelChanged(Action<byte> value)
    {
        _activeInventoryIDChangedEvent += value;
    }
    
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveLevelChanged(Action<byte> value)
    {
        _activeInventoryIDChangedEvent -= value;
    }
    
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddCountChanged(Action<int> value)
    {
        _healthChangedEvent += value;
    }
    
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveCountChanged(Action<int> value)
    {
        _healthChangedEvent -= value;
    }
    
    [Inject]
    public PremiumTimeManager Profile { private get; set; }

    public CubeTypeID GetCubeType()
    {
        return _inventoryQuasiMode;
    }

    public void SetCubeType(CubeTypeID value)
    {
        // Raises the event only on a real change; setting the same type again is silent.
        if (_inventoryQuasiMode != value)
        {
            _inventoryQuasiMode = value;
            
            _inventoryQuasiModeChangedEvent(value);
        }
    }
    
    public int GetCount()
    {
        return _health;
    }

    public void SetCount(int value)
    {
        // Unlike the other setters, SetCount stores the value and raises its event even when the
        // value is unchanged.
        _health = value;
        
        _healthChangedEvent(value);
    }

    public float GetDefaultMass()
    {
        return _defaultMass;
    }
    
    public byte GetLevel()
    {
        return _activeInventoryID;
    }

    public void SetLevel(byte value)
    {
        if (_activeInventoryID != value)
        {
            // Without premium, a request of 4 or more is refused. Example: with the level at 2, a
            // request for 5 leaves it at 2. With the level at 5 (set earlier while premium), a
            // request for 6 drops it to 0.
            if (value >= 4 && !this.Profile.IsPremium())
            {
                if (_activeInventoryID >= 4)
                {
                    _activeInventoryID = 0;
                }
            }
            else
            {
                _activeInventoryID = value;
            }

            // Fires whenever the requested value differed from the stored one. Listeners receive
            // the stored level, which can differ from the requested value after a refusal.
            _activeInventoryIDChangedEvent(_activeInventoryID);
        }
    }

    public CubeColor GetStyle()
    {
        return _style;
    }

    public void SetStyle(CubeColor value)
    {
        // Compared by reference, not by value, so passing an equal-valued but distinct CubeColor
        // still counts as a change and raises the event.
        if (!ReferenceEquals(_style, value))
        {
            _style = value;

            _styleChangedEvent(value);
        }
    }
}
