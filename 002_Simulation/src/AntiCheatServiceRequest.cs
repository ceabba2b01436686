/// <summary>
/// Execute wraps this request in a BusMessage and Flush calls Start, both on the object
/// GameServices.GetInstance() returns, so subclasses choose when that Start happens.
/// </summary>
internal abstract class AntiCheatServiceRequest : NetworkTaskBase {
    public AntiCheatServiceRequest(string name, string target, int timeout) : base(name, target, timeout) {
    }
    protected override short Priority() {
        return 9;
    }
    protected override byte GetChannel() {
        return 0;
    }
    public override void Execute() {
        GameServices.GetInstance().Register(new BusMessage(this));
    }
    protected void Flush() {
        GameServices.GetInstance().Start();
    }
}
