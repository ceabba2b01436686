/*
 * Single getter that returns TargetSearchSettings as its output.
 */
using Svelto.ECS;

interface WeaponStatsData2
{
    TargetSearchSettings GetOutput();
    TargetSearchSettings GetSpinState() { return GetOutput(); }
    TargetSearchSettings GetSettings() { return GetOutput(); }
    TargetSearchSettings spinningComponent { get { return GetOutput(); } }
}
