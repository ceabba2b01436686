interface IDoorComponent
{
    int GetDoorID();
}
