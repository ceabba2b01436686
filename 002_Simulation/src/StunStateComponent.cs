internal interface StunStateComponent
{
    bool lifting { get; set; }
    bool lowering { get; set; }
}
