/// <summary>
/// Value type holding seven unsigned counters. The copy constructor copies every field, and Reset
/// zeroes all seven in place, so it changes only the variable it is called on and never copies
/// taken before.
/// </summary>
internal struct CounterBlock
{
    public uint counter0;
    public uint counter1;
    public uint counter2;
    public uint counter3;
    public uint counter4;
    public uint counter5;
    public uint counter6;

    public CounterBlock(CounterBlock copyFrom)
    {
        counter0 = copyFrom.counter0;
        counter1 = copyFrom.counter1;
        counter2 = copyFrom.counter2;
        counter3 = copyFrom.counter3;
        counter4 = copyFrom.counter4;
        counter5 = copyFrom.counter5;
        counter6 = copyFrom.counter6;
    }


    public void Reset()
    {
        counter0 = 0; counter1 = 0; counter2 = 0; counter3 = 0; counter4 = 0; counter5 = 0;
        counter6 = 0;
    }
}
