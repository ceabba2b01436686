internal interface MotionSenderBase
{
    void SendMotion(NetworkSnapshot snapshot);

    void __nfd0d804bfb42a46526e0d9bb(NetworkSnapshot snapshot) { SendMotion(snapshot); }
}
