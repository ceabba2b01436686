internal interface EntityViewHolder
{
    void SetName(string name);

    void Activate();

    void RenameGUIElement(string name) { SetName(name); }
    void __n4bc6b6f92af92335bbef9fc7(string name) { SetName(name); }
    void ApplyModifications() { Activate(); }
    void __nca4a16134314bcde2dd2534e() { Activate(); }
}
