namespace Mothership
{
	public class SocialMessage
	{
		public readonly SocialMessageType messageDispatched;

		public readonly string extraDetails;

		public readonly object extraData;

		public SocialMessage(SocialMessageType messageDispatched, string extraDetails, object extraData)
		{
			this.messageDispatched = messageDispatched;
			this.extraDetails = extraDetails;
			this.extraData = extraData;
		}
	}
}
