internal interface atm
{
    string playingAudio { get; set; }
}
