internal interface ViewState
{
    float timer { get; set; }

    float GetMaxRange();

    float GetPlacementRange();
}
