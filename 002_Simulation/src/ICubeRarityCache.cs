internal interface ICubeRarityCache
{
}
