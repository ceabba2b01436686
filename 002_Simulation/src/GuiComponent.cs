internal interface GuiComponent : EntityViewHolder
{
}
