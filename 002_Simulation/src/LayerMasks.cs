/// <summary>
/// Resolves named Unity layers to indices when the class is first used and combines them into int
/// masks with one bit per layer. Static initializers run in declaration order, so every mask reads
/// index fields that are already resolved; moving a mask above the indices it uses would make those
/// indices read as 0 and set bit 0 instead.
/// </summary>
internal sealed class LayerMasks
{
	/// <summary>
	/// NameToLayer returns -1 for an unknown name, and C# keeps only the low five bits of an int
	/// shift count, so 1 &lt;&lt; -1 becomes 1 &lt;&lt; 31 and sets the sign bit in every mask that
	/// includes that layer.
	/// </summary>
	public static int PlayerLayerIndex = UnityEngine.LayerMask.NameToLayer (ObfuscatedStrings.GetString (1517084005));
	public static int TerrainLayerIndex = UnityEngine.LayerMask.NameToLayer (ObfuscatedStrings.GetString (1517083980));
	public static int WaterLayerIndex = UnityEngine.LayerMask.NameToLayer (ObfuscatedStrings.GetString (1517083959));
	public static int VehicleLayerIndex = UnityEngine.LayerMask.NameToLayer (ObfuscatedStrings.GetString (1517083934));
	public static int ProjectileLayerIndex = UnityEngine.LayerMask.NameToLayer (ObfuscatedStrings.GetString (1517083905));
	public static int ChassisLayerIndex = UnityEngine.LayerMask.NameToLayer (ObfuscatedStrings.GetString (1517083895));
	public static int TriggerLayerIndex = UnityEngine.LayerMask.NameToLayer (ObfuscatedStrings.GetString (1517083873));
	public static int SensorLayerIndex = UnityEngine.LayerMask.NameToLayer (ObfuscatedStrings.GetString (1517083863));
	public static int UiLayerIndex = UnityEngine.LayerMask.NameToLayer (ObfuscatedStrings.GetString (1517083836));
	public static int DebrisLayerIndex = UnityEngine.LayerMask.NameToLayer (ObfuscatedStrings.GetString (1517083816));
	public static int TurretLayerIndex = UnityEngine.LayerMask.NameToLayer (ObfuscatedStrings.GetString (1517083800));
	public static int BlockLayerIndex = UnityEngine.LayerMask.NameToLayer (ObfuscatedStrings.GetString (1517083786));
	public static int ShieldLayerIndex = UnityEngine.LayerMask.NameToLayer (ObfuscatedStrings.GetString (1517083774));
	public static int ArmorLayerIndex = UnityEngine.LayerMask.NameToLayer (ObfuscatedStrings.GetString (1517083762));
	public static int ConnectorLayerIndex = UnityEngine.LayerMask.NameToLayer (ObfuscatedStrings.GetString (1517083744));
	public static int EffectLayerIndex = UnityEngine.LayerMask.NameToLayer (ObfuscatedStrings.GetString (1517083731));
	public static int BeamLayerIndex = UnityEngine.LayerMask.NameToLayer (ObfuscatedStrings.GetString (1517083705));
	public static int MarkerLayerIndex = UnityEngine.LayerMask.NameToLayer (ObfuscatedStrings.GetString (1517083683));
	public static int WheelLayerIndex = UnityEngine.LayerMask.NameToLayer (ObfuscatedStrings.GetString (1517083656));
	public static int GhostLayerIndex = UnityEngine.LayerMask.NameToLayer (ObfuscatedStrings.GetString (1517084662));
	public static int RotorLayerIndex = UnityEngine.LayerMask.NameToLayer (ObfuscatedStrings.GetString (1517084651));
	public static int HingeLayerIndex = UnityEngine.LayerMask.NameToLayer (ObfuscatedStrings.GetString (1517084639));

	/// <summary>
	/// &lt;&lt; binds tighter than |, so each term is one layer bit; with Turret, Sensor and Hinge
	/// at 8, 9 and 10 this gives 256 | 512 | 1024 = 1792. These are plain static ints, so
	/// reassigning an index later leaves masks already computed unchanged.
	/// </summary>
	public static int SensorTargetMask = 1 << TurretLayerIndex |
	                                     1 << SensorLayerIndex |
	                                     1 << HingeLayerIndex;

	/// <summary>
	/// Chassis, vehicle and terrain; the only mask here that pairs chassis with terrain but has no
	/// block layer.
	/// </summary>
	public static int ChassisTerrainMask = 1 << ChassisLayerIndex |
	                                       1 << VehicleLayerIndex |
	                                       1 << TerrainLayerIndex;

	/// <summary>
	/// Same three layers as ConnectorContactMask, listed in a different order.
	/// </summary>
	public static int ArmorConnectorMask = 1 << ArmorLayerIndex |
	                                       1 << BlockLayerIndex |
	                                       1 << ConnectorLayerIndex;

	/// <summary>
	/// Just block and armor; ArmorConnectorMask adds the connector layer.
	/// </summary>
	public static int BlockArmorMask = 1 << BlockLayerIndex |
	                                   1 << ArmorLayerIndex;

	/// <summary>
	/// The DrivableSurfaceMask set without connectors: chassis, vehicle, block, armor, wheel and
	/// rotor, and no terrain.
	/// </summary>
	public static int GroundContactMask = 1 << ChassisLayerIndex |
	                                      1 << VehicleLayerIndex |
	                                      1 << BlockLayerIndex |
	                                      1 << ArmorLayerIndex |
	                                      1 << WheelLayerIndex |
	                                      1 << RotorLayerIndex;

	/// <summary>
	/// Unlike GroundContactMask this includes terrain but leaves out the chassis and vehicle
	/// layers.
	/// </summary>
	public static int WheelContactMask = 1 << TerrainLayerIndex |
	                                     1 << BlockLayerIndex |
	                                     1 << ArmorLayerIndex |
	                                     1 << WheelLayerIndex |
	                                     1 << RotorLayerIndex;

	/// <summary>
	/// Single-bit masks; with terrain at layer 8, TerrainOnlyMask would be 256.
	/// </summary>
	public static int TerrainOnlyMask = 1 << TerrainLayerIndex;

	public static int ChassisOnlyMask = 1 << ChassisLayerIndex;

	public static int VehicleChassisMask = 1 << VehicleLayerIndex |
	                                       1 << ChassisLayerIndex;

	public static int DrivableSurfaceMask = 1 << ChassisLayerIndex |
	                                        1 << VehicleLayerIndex |
	                                        1 << BlockLayerIndex |
	                                        1 << ArmorLayerIndex |
	                                        1 << ConnectorLayerIndex |
	                                        1 << WheelLayerIndex |
	                                        1 << RotorLayerIndex;

	/// <summary>
	/// DrivableSurfaceMask plus terrain; its bits equal FullContactMask, and only the listing order
	/// differs.
	/// </summary>
	public static int DrivableSurfaceWithTerrainMask = 1 << ChassisLayerIndex |
	                                                   1 << VehicleLayerIndex |
	                                                   1 << BlockLayerIndex |
	                                                   1 << ArmorLayerIndex |
	                                                   1 << ConnectorLayerIndex |
	                                                   1 << WheelLayerIndex |
	                                                   1 << RotorLayerIndex |
	                                                   1 << TerrainLayerIndex;

	public static int FullContactMask = 1 << ChassisLayerIndex |
	                                    1 << VehicleLayerIndex |
	                                    1 << TerrainLayerIndex |
	                                    1 << BlockLayerIndex |
	                                    1 << ArmorLayerIndex |
	                                    1 << ConnectorLayerIndex |
	                                    1 << WheelLayerIndex |
	                                    1 << RotorLayerIndex;

	/// <summary>
	/// Chassis is listed twice, and OR-ing a bit again leaves the value unchanged, so ten terms
	/// yield at most nine distinct layer bits; vehicle, block and armor are absent here.
	/// </summary>
	public static int ProjectileHitMask = 1 << ChassisLayerIndex |
	                                      1 << ProjectileLayerIndex |
	                                      1 << BeamLayerIndex |
	                                      1 << WaterLayerIndex |
	                                      1 << PlayerLayerIndex |
	                                      1 << EffectLayerIndex |
	                                      1 << ChassisLayerIndex |
	                                      1 << WheelLayerIndex |
	                                      1 << GhostLayerIndex |
	                                      1 << RotorLayerIndex;

	/// <summary>
	/// Chassis, vehicle, block and armor layers plus water.
	/// </summary>
	public static int WaterInteractionMask = 1 << ChassisLayerIndex |
	                                         1 << VehicleLayerIndex |
	                                         1 << WaterLayerIndex |
	                                         1 << BlockLayerIndex |
	                                         1 << ArmorLayerIndex;

	public static int ConnectorContactMask = 1 << ArmorLayerIndex |
	                                         1 << BlockLayerIndex |
	                                         1 << ConnectorLayerIndex;
}
