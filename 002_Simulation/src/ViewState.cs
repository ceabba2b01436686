internal interface ViewState
{
    float timer { get; set; }

    float GetPlacementRange() { return timer; }
    float GetMaxRange() { return timer; }
}
