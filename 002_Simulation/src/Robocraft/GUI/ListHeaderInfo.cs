namespace Robocraft.GUI
{
	public class ListHeaderInfo
	{
		public string headerText;

		public int colorIndex;

		public bool expanded;

		public ListHeaderInfo(string headerText, int colorIndex, bool expanded)
		{
			this.headerText = headerText;
			this.colorIndex = colorIndex;
			this.expanded = expanded;
		}
	}
}
