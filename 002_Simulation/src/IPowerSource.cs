internal interface IPowerSource
{
    void LevelUp(OverclockerLevelData levelData);
}
