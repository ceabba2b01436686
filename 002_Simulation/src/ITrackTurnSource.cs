internal interface ITrackTurnSource
{
    bool customAngleUsed { get; set; }
    float angleToStraight { get; set; }
}
