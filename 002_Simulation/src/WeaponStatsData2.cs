/*
 * Single getter that returns TargetSearchSettings as its output.
 */
using Svelto.ECS;

interface WeaponStatsData2
{
    TargetSearchSettings GetOutput();
}
