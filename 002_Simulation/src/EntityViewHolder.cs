internal interface EntityViewHolder
{
    void SetName(string name);

    void Activate();
}
