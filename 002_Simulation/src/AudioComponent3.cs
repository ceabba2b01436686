internal interface AudioComponent3
{
    float power { get; set; }
    float currentPower { get; set; }
    float powerChangeRate { get; }
}
