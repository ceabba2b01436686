using System;
using System.Xml;
using UnityEngine;

internal sealed partial class ControlMapStorage
{
	private XmlDocument SaveAsXML()
	{
		XmlDocument doc = new XmlDocument();
		XmlNode root = doc.AppendChild(doc.CreateElement("ControlMaps"));
		foreach (Rewired.Player player in Rewired.ReInput.players.AllPlayers)
		{
			foreach (Rewired.ControllerMap map in player.controllers.maps.AllMaps)
			{
				foreach (Rewired.ActionElementMap actionMap in map.AllMaps)
				{
					XmlNode entry = root.AppendChild(doc.CreateElement("entry"));
					CreateElement_Internal(doc, entry, GetElementKey(player, map, actionMap), actionMap.keyCode.ToString());
				}
			}
		}
		return doc;
	}

	private void LoadFromXML(XmlDocument doc)
	{
		foreach (Rewired.Player player in Rewired.ReInput.players.AllPlayers)
		{
			foreach (Rewired.ControllerMap map in player.controllers.maps.AllMaps)
			{
				foreach (Rewired.ActionElementMap actionMap in new System.Collections.Generic.List<Rewired.ActionElementMap>(map.AllMaps))
				{
					XmlNode node = FindEntry(doc, GetElementKey(player, map, actionMap));
					KeyCode keyCode;
					if (node != null && Enum.TryParse(node.SelectSingleNode("value").InnerText, out keyCode) && keyCode != actionMap.keyCode)
						ReplaceElementMapWithKey(map.controllerId, map.controllerType, map, actionMap, keyCode);
				}
			}
		}
	}

	private static XmlNode FindEntry(XmlDocument doc, string key)
	{
		foreach (XmlNode entry in doc.DocumentElement.ChildNodes)
		{
			XmlNode name = entry.SelectSingleNode("name");
			if (name != null && name.InnerText == key)
				return entry;
		}
		return null;
	}

	private string GetElementKey(Rewired.Player player, Rewired.ControllerMap map, Rewired.ActionElementMap actionMap)
	{
		return GetPlayerMapKey(player) + "/ControllerMaps/" + map.controllerType + "/" + map.categoryId + "/" + map.layoutId + "/" + actionMap.actionId + "/" + actionMap.axisContribution;
	}
}
