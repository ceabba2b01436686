internal interface MotionSenderBase
{
    void SendMotion(NetworkSnapshot snapshot);
}
