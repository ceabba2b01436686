/*
 * Turns a BrawlChanged web-service event into a typed notification: EventCode selects the event,
 * and OnEventReceived reads the room id and the brawling flag and hands them to RaiseEvent.
 */
using Services.Web.Photon;

internal sealed class BrawlChangedEventHandler : WebServicesEventRequestBase<int, bool>, 
    IEventListener,
    IWebServicesEventHandler<int, bool>,
    IEventHandler<int, bool>,
    TeamComponent
{
    public BrawlChangedEventHandler()
    {
    }

    public override WebServicesEventCode EventCode
    {
        get { return WebServicesEventCode.BrawlChanged; }
    }

    protected override void OnEventReceived(ExitGames.Client.Photon.EventData webServicesEvent)
    {
        // Keys 155 and 156 hold the two values; each unboxing cast fails unless the value is
        // exactly a boxed int or bool.
        var roomID = (int)webServicesEvent.Parameters[155];
        var isBrawling = (bool)webServicesEvent.Parameters[156];

        RaiseEvent(roomID, isBrawling);
    }
}
