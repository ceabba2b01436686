internal interface QuestData
{
}
