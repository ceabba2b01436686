internal interface TagsComponent
{
}
