internal interface Thrusters
{
    bool Enabled { get; }

    bool IsActive();
    bool __nd667c9ae13a57f75ef794a59();
    void __n46ecde2095e81cafa8b84994(bool isOn);
}
