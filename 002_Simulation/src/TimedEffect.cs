internal interface TimedEffect
{
    void __n21164b2d7cb35a505434d432(float throttle);

    void __n5fd42fc411976e47418a4497(float dt);
}
