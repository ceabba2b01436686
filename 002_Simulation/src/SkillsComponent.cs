internal interface SkillsComponent
{
}
