internal interface HeatComponent
{
    float __nfa163c29223b9068d460b32a();
}
