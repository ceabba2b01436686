internal interface CubeDataComponent : GameData
{
}
