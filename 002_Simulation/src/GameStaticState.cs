/*
 * Holds process-wide static state for the simulation layer, plus a few small types built around
 * it. GameStaticState and UiResourceCache keep shared caches, lookup tables and settings in static
 * fields, so every reader and writer sees the same values and nothing in this code resets them.
 * HostInfoMessage packs a host name and a port into a compact byte layout and reads them back in
 * the same order. WorldSwitchCoordinator subscribes to world-switch, shot and armor events once
 * its dependencies are injected, and drops those subscriptions when the framework is destroyed.
 * Shield-related hits pass through ShieldEnergy into a command batch.
 */
using System;
using Svelto.DataStructures;
using System.Collections.Generic;
using UnityEngine;
internal static class GameStaticState
{
 internal static SpawnConfig PrimaryCache;
 internal static bool RequestLoadoutsAfterDeath;
 internal static uint [ ] HashKeys= null;
 internal static FasterList<int> PendingIndices = new FasterList<int> ();
 internal static Dictionary<uint,MachineConfig> EntityLookup = new Dictionary<uint,MachineConfig> ();
 internal static cuh < int,byte[]> CompressedBlobCache = new cuh < int,byte[]>( 20);
 internal static cuh < int,byte[]> DecompressedBlobCache = new cuh < int,byte[]>( 20);
 internal static byte[] ScratchBuffer= null;
 internal static long LastSyncTicks= 0;
 internal static Dictionary < CubeTypeID,BuildableItemData > CubeTypeDefinitions= null;
 internal static Dictionary < uint,CachedEntry > ItemDefinitionsById= null;
 /// <summary>
 /// From here on most values are nullable, so null means no value has been stored yet, which is
 /// different from false or zero; readers must check HasValue before use.
 /// </summary>
 internal static uint? SelectedCubeId= null;
 internal static float? SelectedScale= null;
 internal static Dictionary < uint,uint > UpgradeIdMap= null;
 internal static RateLimitState ActiveProfile= null;
 internal static ToggleState ActiveSession= null;
 internal static Dictionary < uint,uint > ReplacementIdMap= null;
 internal static Dictionary < string,ExitGames.Client.Photon.Hashtable > RoomPropertyCache= null;
 internal static Dictionary < uint,OverclockerLevelData > OverclockerLevels= null;
 internal static IndexHolder PlayerSettings= null;
 internal static FusionTowersData FusionTowerCache= null;
 internal static OverclockerConfig SceneRegistry= null;
 internal static MeshBlendData LocalizationTable= null;
 internal static bool ? IsTutorialCompleted= null;
 internal static uint? PendingRewardId= null;
 internal static uint? PendingPurchaseId= null;
 internal static TargetFlags? PendingRegionOverride= null;
 internal static HashSet < string > UnlockedTags= null;
 internal static TimedEventInfo NetworkClock= null;
 internal static SlotSet RankingService= null;
 internal static ColorPalette MatchmakingState= null;
 internal static AutoRegenHealthSettingsData AutoRegenHealthSettings= null;
 internal static Dictionary < int,WeaponStatsData > WeaponStatsById= null;
 internal static PowerCurve InventoryIndex= null;
 internal static Dictionary < ItemCategory,BoosterStatsData > BoosterStatsByCategory= null;
 internal static Dictionary < uint,CubeRarityData > CubeRarityById= null;
 internal static Dictionary < CubeTypeID,uint > CubeTypeCounts= null;
 internal static Dictionary < CubeTypeID,uint > CubeTypeLimits= null;
 internal static List < CrateData > PendingNotifications= null;
 internal static uint? LastJoinedRoomId= null;
 internal static uint? LastPlayedLevelId= null;
 internal static uint? LastSelectedSlotId= null;
 internal static bool ? IsAdsEnabled= null;
 internal static FeatureToggle AnalyticsTracker= null;
 internal static int? LastErrorCode= null;
 internal static InGameStatsReader ConfigurationSource= null;
 internal static List < int > RecentlyUsedIds= null;
 internal static string [ ] LevelNames= null;
 internal static bool ? IsTrainingMode= null;
 internal static bool ? IsBetaBuild= null;
 internal static bool ? IsOfflineMode= null;
 internal static int? RetryCount= null;
 internal static ctb LocalProgressStore= null;
}
/// <summary>
/// Wire layout is one length byte, then that many ASCII bytes of HostName, then two bytes of Port;
/// Deserialize reads the fields back in exactly this order, so both methods must change together.
/// </summary>
internal sealed class HostInfoMessage:SerializableBase
{
 public string HostName=ObfuscatedStrings.GetString ( 1517084027 );
 public int Port=2500;
 public HostInfoMessage ( string hostName,int port )
 {
  this.HostName = hostName;
  this.Port = port;
 }
 public HostInfoMessage (byte [] data ): base (data)
 {
 }
 public override byte [] Serialize ()
 {
  System.IO.MemoryStream buffer = new System.IO.MemoryStream ();
  using ( System.IO.MemoryStream _strm = buffer )
  {
   System.Text.ASCIIEncoding encoding=new System.Text.ASCIIEncoding ();
   // The length goes into a single byte, so the round trip only holds for names of at most 255
   // characters.
   _strm.WriteByte ( ( byte )HostName.Length );
   _strm.Write ( encoding.GetBytes ( HostName ),0,HostName.Length);
   // BitConverter gives four bytes for the int and only the first two are written; on a
   // little-endian platform these are the low-order bytes that ReadInt16 reads back, so ports 0 to
   // 32767 round-trip, including the default 2500.
   _strm.Write ( System.BitConverter.GetBytes ( Port ),0,2);
   return _strm.ToArray ();
  }
 }
 public override void Deserialize (byte [] data )
 {
  using ( System.IO.MemoryStream stream = new System.IO.MemoryStream ( data ) )
  {
   using ( System.IO.BinaryReader reader = new System.IO.BinaryReader ( stream ) )
   {
    System.Text.ASCIIEncoding encoding=new System.Text.ASCIIEncoding ();
    // Reads the one-byte length prefix as an unsigned value from 0 to 255, then exactly that many
    // name bytes.
    int length = reader.ReadByte ();
    HostName = encoding.GetString ( (reader.ReadBytes ( length ) ));
    Port = reader.ReadInt16 ();
   }
  }
 }
}
internal sealed class SessionEntry
{
 public string DisplayName;
 public int Priority;
}
internal static class UiResourceCache
{
 internal static byte[] CachedPayload= null;
 internal static RobotDragData RobotDragSettings=null;
 internal static cuh < string,UnityEngine.Texture2D>TextureCache = new cuh < string,UnityEngine.Texture2D > ( 150 );
 internal static Dictionary < UniqueSlotIdentifier,uint > SlotIndexMap = new Dictionary < UniqueSlotIdentifier,uint > ();
 internal static bool IsInitialized= false;
 internal static bool IsLoading= false;
 internal static HashSet < uint> LoadedIds = new HashSet < uint > ();
}
internal sealed class RemoteLocatorObserver:Svelto.Observer.IntraNamespace.Observer < RemoteLocatorData >
{
 public RemoteLocatorObserver ( bya observable ): base ( observable )
 {
 }
}
internal sealed class WorldSwitchCoordinator:CubeDamageHandler , Svelto.Context.IWaitForFrameworkDestruction , IInjectionListener
{
 public WorldSwitchCoordinator ()
 {
 }
 /// <summary>
 /// Each subscription made here has a matching removal in OnFrameworkDestroyed; the command batch
 /// is created before the shot listener is registered, and OnHit needs it because it calls
 /// commandBatch.
 /// </summary>
 public override void OnDependenciesInjected ()
 {
  WorldSwitch.AddWorldSwitchingListener ( OnWorldSwitching );
  commandBatch=CreateCommandBatch ();
  HitEvents.AddOnShotFired ( OnHit );
  ArmorEvents.AddStepStartedListener ( OnArmorEvent );
 }
 public override void OnFrameworkDestroyed ()
 {
  WorldSwitch.RemoveWorldSwitchingListener ( OnWorldSwitching );
  commandBatch = null;
  HitEvents.RemoveOnShotFired ( OnHit );
  ArmorEvents.RemoveStepStartedListener ( OnArmorEvent );
 }
 void OnWorldSwitching ( WorldSwitchMode mode )
 {
  // Adds the result of WaitUntilStopped to the world switch's task list, whatever the switch mode
  // is.
  WorldSwitch.GetWorldSwitchTasks ().Add ( WaitUntilStopped () );
 }
 void OnArmorEvent ( SlotData slot )
 {
  // ShieldEnergy.zcj is called only when the slot id belongs to the local player as a Player
  // target; all other slots are ignored.
  if ( TargetValidator.IsMe ( Simulation.Hardware.Weapons.TargetType.Player,slot.id ) )
  ShieldEnergy.zcj ();
 }
 void OnHit ( WeaponTargetState state )
 {
  // States that are not visible are ignored entirely, including the locked branch.
  if ( state.isVisible == true )
  {
   // ShieldEnergy.zck receives the primary index and hit count; a nonzero result is sent as Shield
   // award data and executed at once, and a zero result sends nothing.
   uint absorbed=ShieldEnergy.zck ( state.primaryIndex,state.primaryHits );
   if ( absorbed > 0 )
   {
    commandBatch.SetAwardData ( state.primaryIndex,state.secondaryIndex,absorbed,CategoryKind.Shield );
    commandBatch.Execute ();
   }
   // This runs whether or not anything was absorbed.
   if ( state.isLocked == true )
   {
    ShieldEnergy.zcl ();
   }
  }
 }
}
