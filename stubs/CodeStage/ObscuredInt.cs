// Stand-in for the anti-cheat toolkit's obscured int, whose namespace one file imports.
namespace CodeStage.AntiCheat.ObscuredTypes
{
    public struct ObscuredInt
    {
    }
}
