using UnityEngine;

namespace Robocraft.GUI
{
	internal class GenericExpandeableListComponentView : GenericListComponentView
	{
		private GameObject _headerTemplate;

		public void SetListItemHeader(GameObject template, string templateName)
		{
			_headerTemplate = template;
			_headerTemplate.name = templateName;
			_headerTemplate.SetActive(false);
		}

		public void AddNewHeaderItemAtBottom()
		{
			AddAtBottom(_headerTemplate);
		}
	}
}
