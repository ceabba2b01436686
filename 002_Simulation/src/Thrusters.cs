internal interface Thrusters
{
    bool Enabled { get; }

    bool IsActive();
    bool __nd667c9ae13a57f75ef794a59();
    void SetSlotEnabled(bool isOn);
}
