internal interface EntityViewHolder
{
    void RenameGUIElement(string name);

    void ApplyModifications();
}
