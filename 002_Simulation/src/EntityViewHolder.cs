internal interface EntityViewHolder
{
    void SetName(string name);

    void Activate();

    void RenameGUIElement(string name) { SetName(name); }
    void ApplyModifications() { Activate(); }
}
