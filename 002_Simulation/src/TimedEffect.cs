internal interface TimedEffect
{
    void SetSpeed(float speed);

    void Tick(float deltaTime);
}
