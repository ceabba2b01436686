/*
 * Implementor carrying one weapon's fixed stats, set once in the constructor, and three spin
 * timings that stay 0 until assigned. It is exposed through several component interfaces at once,
 * so each interface reads the same fields.
 */
using Svelto.ECS;
using Simulation.Hardware.Weapons;

internal sealed class WeaponSpinStats : IImplementor,
                                        ActorInput,
                                        ChunkState,
                                        IWeaponSpinStatsComponent,
                                        WeaponStatsData2
{
   /// <summary>
   /// Created per instance, and GetOutput returns this same object on every call.
   /// </summary>
   private TargetSearchSettings _spinState;
   private int _ammoCapacity;
   private int _magazineSize;
   private int _burstCount;
   private bool _canOverheat;
   private bool _isAutomatic;
   private bool _canSpin;
   private ItemDescriptor _itemDescriptor;
   /// <summary>
   /// The constructor does not set the spin timings, so they stay at 0 until their properties are
   /// assigned.
   /// </summary>
   private float _spinUpTime;
   private float _spinDownTime;
   private float _spinInitialCooldown;

   /// <summary>
   /// Stores the values as given, with no range checks.
   /// </summary>
   internal WeaponSpinStats(int ammoCapacity, int magazineSize, int burstCount, bool canOverheat, bool isAutomatic, bool canSpin, ItemDescriptor itemDescriptor)
   {
       _spinState = new TargetSearchSettings();
       _ammoCapacity = ammoCapacity;
       _magazineSize = magazineSize;
       _burstCount = burstCount;
       _canOverheat = canOverheat;
       _isAutomatic = isAutomatic;
       _canSpin = canSpin;
       _itemDescriptor = itemDescriptor;
   }

   public TargetSearchSettings GetOutput()
   {
       return _spinState;
   }

   public float spinUpTime
   {
       get { return _spinUpTime; }
       set { _spinUpTime = value; }
   }

   public float spinDownTime
   {
       get { return _spinDownTime; }
       set { _spinDownTime = value; }
   }

   public float spinInitialCooldown
   {
       get { return _spinInitialCooldown; }
       set { _spinInitialCooldown = value; }
   }

   public bool GetIsAutomatic()
   {
       return _isAutomatic;
   }

   public int GetBurstCount()
   {
       return _burstCount;
   }

   public bool GetCanSpin()
   {
       return _canSpin;
   }

   public int GetAmmoCapacity()
   {
       return _ammoCapacity;
   }

   public int GetMagazineSize()
   {
       return _magazineSize;
   }

   public bool GetCanOverheat()
   {
       return _canOverheat;
   }

   /// <summary>
   /// Read-only, so the descriptor cannot change after construction.
   /// </summary>
   public ItemDescriptor itemDescriptor
   {
       get { return _itemDescriptor; }
   }
}
