namespace Robocraft.GUI
{
	public class ExpandeableListHeaderData
	{
		public int positionInData;

		public bool expandedStatus;

		public string headerText;

		public int colorIndex;

		public ExpandeableListHeaderData(int positionInData, bool expandedStatus, string headerText, int colorIndex)
		{
			this.positionInData = positionInData;
			this.expandedStatus = expandedStatus;
			this.headerText = headerText;
			this.colorIndex = colorIndex;
		}
	}
}
