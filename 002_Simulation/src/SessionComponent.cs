internal interface SessionComponent
{
    float GetLastTime();

    void __nb7c857964be167423ac35a9f(float time);
}
