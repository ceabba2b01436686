using System.Collections.Generic;
using Svelto.IoC;
using UnityEngine;

namespace Robocraft.GUI
{
	internal class GenericListComponentView : GenericComponentViewBase, IComponentView
	{
		public Transform listRoot;

		public float itemSpacing = 40f;

		protected readonly List<GameObject> items = new List<GameObject>();

		private GameObject _itemTemplate;

		[Inject]
		internal IContainer container { private get; set; }

		public int CurrentItemCount
		{
			get
			{
				return items.Count;
			}
		}

		public virtual void Setup()
		{
			if (listRoot == null)
			{
				listRoot = base.transform;
			}
		}

		public void SetListItemTemplate(string templateName, GameObject template)
		{
			_itemTemplate = template;
			_itemTemplate.name = templateName;
			_itemTemplate.SetActive(false);
		}

		public void AddItemAtBottom()
		{
			AddAtBottom(_itemTemplate);
		}

		protected void AddAtBottom(GameObject template)
		{
			GameObject item = Object.Instantiate(template);
			item.name = template.name;
			item.transform.parent = (listRoot != null) ? listRoot : base.transform;
			item.transform.localScale = Vector3.one;
			if (container != null)
			{
				MonoBehaviour[] behaviours = item.GetComponentsInChildren<MonoBehaviour>(true);
				for (int i = 0; i < behaviours.Length; i++)
				{
					container.Inject(behaviours[i]);
				}
			}
			item.SetActive(true);
			items.Add(item);
			item.transform.localPosition = new Vector3(0f, -itemSpacing * (items.Count - 1), 0f);
		}

		public void Clear()
		{
			for (int i = 0; i < items.Count; i++)
			{
				Object.Destroy(items[i]);
			}
			items.Clear();
		}

		public void ForceRefreshContents()
		{
			for (int i = 0; i < items.Count; i++)
			{
				IGenericListEntryView entry = items[i].GetComponent(typeof(IGenericListEntryView)) as IGenericListEntryView;
				if (entry != null)
				{
					entry.Default();
				}
			}
		}

		public virtual void RepositionToTop()
		{
			for (int i = 0; i < items.Count; i++)
			{
				items[i].transform.localPosition = new Vector3(0f, -itemSpacing * i, 0f);
			}
		}

		public bool IsThisGameObjectOneOfMine(GameObject candidate)
		{
			return GetIndexOfGameObjectInList(candidate) != -1;
		}

		public bool IsThisGameObjectOneOfMine(IGenericListEntryView candidate)
		{
			return GetIndexOfGameObjectInList(candidate) != -1;
		}

		public int GetIndexOfGameObjectInList(IGenericListEntryView candidate)
		{
			Component component = candidate as Component;
			return GetIndexOfGameObjectInList(component != null ? component.gameObject : null);
		}

		public int GetIndexOfGameObjectInList(GameObject candidate)
		{
			for (Transform current = (candidate != null) ? candidate.transform : null; current != null; current = current.parent)
			{
				int index = items.IndexOf(current.gameObject);
				if (index != -1)
				{
					return index;
				}
			}
			return -1;
		}

		public void SetListData<T>(int index, T data)
		{
			IGenericListEntryView entry = items[index].GetComponent(typeof(IGenericListEntryView)) as IGenericListEntryView;
			if (entry != null)
			{
				entry.UpdateData(data);
			}
		}
	}
}
