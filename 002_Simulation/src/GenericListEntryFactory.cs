/*
 * Creates list entries and component views and passes them through dependency injection,
 * implementing dkh explicitly. Entries come from the GameObjectPool keyed by a string. Every entry
 * returned gets Setup on its view and is activated, whether it was just built or came from the
 * pool.
 */
using System;
using Robocraft.GUI;
using Svelto.IoC;
using Svelto.Pools;
using UnityEngine;
using Utility;

internal sealed class GenericListEntryFactory : IGenericListEntryFactory
{
	arb dkh.CreateInjected(Type type)
	{
		// as yields null when type is not an arb.
		arb list = (Activator.CreateInstance(type)) as arb;
		this.Injector.Inject<arb>(list);
		return list;
	}
	
	IComponentView dkh.BuildComponentView(Type type, GameObject go)
	{
		// The component is added only when missing, so repeated calls reuse the existing one.
		if (go.GetComponent(type) == null)
		{
			go.AddComponent(type);
		}
		IComponentView view = (go.GetComponent(type)) as IComponentView;
		this.Injector.Inject<IComponentView>(view);
		return view;
	}
	
	GameObject dkh.CreateInjectedEntry(string s, GameObject go)
	{
		GameObject gameObject = go;
		// This delegate is handed to the pool as the builder for new entries, which copy go with
		// injection. Setup and SetActive run on whatever object comes back.
		GameObject gameObject2 = this.Pool.Use(s, delegate
		{
			return this.Pool.AddGameObjectWithInjectionInto<IGenericListEntryView>(gameObject, this.Injector, true, true);
		});
		IGenericListEntryView genericListEntryView = (gameObject2.GetComponent(typeof(IGenericListEntryView))) as IGenericListEntryView;
		(genericListEntryView as IComponentView).Setup();
		gameObject2.SetActive(true);
		return gameObject2;
	}
	
	GameObject dkh.BuildEntryWithoutRecycle(string s, GameObject go)
	{
		// Same flow as CreateInjectedEntry, but new entries are built without recycling and
		// without the injector.
		GameObject gameObject = this.Pool.Use(s, () => this.Pool.AddGameObjectWithoutRecycle(go, true, true));
		IGenericListEntryView genericListEntryView = (gameObject.GetComponent(typeof(IGenericListEntryView))) as IGenericListEntryView;
		(genericListEntryView as IComponentView).Setup();
		gameObject.SetActive(true);
		return gameObject;
	}
	
	[Inject]
	internal IContainer Injector
	{
		private get
		{
			return this.injector;
		}
		set
		{
			this.injector = value;
		}
	}
	
	[Inject]
	internal GameObjectPool Pool
	{
		private get
		{
			return this.pool;
		}
		set
		{
			this.pool = value;
		}
	}

	private IContainer injector;
	
	private GameObjectPool pool;
}
