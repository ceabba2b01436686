internal interface IMovementDirection
{
    float forwardInput { get; set; }
    float strafingInput { get; set; }
}
