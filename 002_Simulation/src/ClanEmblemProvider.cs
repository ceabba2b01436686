/*
 * Holds one clan emblem texture and reloads it for whichever clan view is set. At construction it
 * subscribes to ClanAvatarUpdate, so the player's own emblem is stored and changed listeners are
 * raised whenever that update arrives. SetClanView chooses the mode and clan name. LoadHeaders
 * then clears the emblem, fetches the clan snapshot through the matching service request, and
 * loads the emblem by clan name. Readers ask GetPriority whether a texture is present and fetch it
 * with ConvertKeyToType.
 */
using Mothership;
using SocialServiceLayer;
using Svelto.ServiceLayer;
using System;
using System.Collections;
using UnityEngine;

internal sealed class ClanEmblemProvider : ClanSearchContext
{
	private Texture2D emblem;

	private readonly ServiceContainer serviceFactory;

	private readonly BrawlModel gameDataProvider;

	private AvatarImageLoader avatarLoader;

	/// <summary>
	/// Listeners added through AddChanged. They are raised only when the emblem arrives by the
	/// ClanAvatarUpdate path, not after LoadHeaders.
	/// </summary>
	private System.Action changed;

	private string clanName = string.Empty;

	private ClanViewMode viewMode = ClanViewMode.NoClan;

	public ClanEmblemProvider(ServiceContainer serviceFactory, BrawlModel gameDataProvider, AvatarImageLoader clanHelper)
	{
		this.serviceFactory = serviceFactory;
		this.gameDataProvider = gameDataProvider;
		this.avatarLoader = clanHelper;
		this.LoadOwnClanEmblem();
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public void AddChanged(System.Action handler)
	{
		this.changed += handler;
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public void RemoveChanged(System.Action handler)
	{
		this.changed -= handler;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public int GetPriority()
	{
		// Returns 1 while a texture is held and 0 otherwise, including right after LoadHeaders
		// clears it.
		return this.emblem != null ? 1 : 0;
	}

	private void LoadOwnClanEmblem()
	{
		this.gameDataProvider.Subscribe<ClanAvatarUpdate, ClanInfo>(delegate (ClanInfo clanInfo)
		{
			this.avatarLoader.LoadAvatar(clanInfo.ClanName, new System.Action<Texture2D>(this.OnEmblemLoaded), delegate (Texture2D texture)
			{
				this.SetEmblem(texture);
				SafeEvent.SafeRaise(this.changed);
			}, true);
		}, null);
	}

	private void SetEmblem(Texture2D texture)
	{
		this.emblem = texture;
	}

	public void SetClanView(ClanViewMode mode, string name)
	{
		this.viewMode = mode;
		this.clanName = name;
	}

	public T ConvertKeyToType<T>(int index)
	{
		T t;
		t = default(T);
		// Only key 0 exists, and any other index throws. For T of Texture2D, ChangeType returns
		// the held emblem, or null when none is loaded. Every other T yields default.
		if (index != 0)
		{
			throw new ConfigurationException2(index, base.GetType().Name);
		}
		if (typeof(T) == typeof(Texture2D))
		{
			try
			{
				t = (T)System.Convert.ChangeType(this.emblem, typeof(T));
			}
			catch
			{
				t = default(T);
			}
		}
		return t;
	}

	public void LoadHeaders(System.Action success, System.Action<ServiceBehaviour> failure)
	{
		// Cleared first so GetPriority reports 0 until the new emblem is stored.
		this.emblem = null;
		// The mode and name from SetClanView pick the path: your own clan, another clan by name,
		// or no clan. The no-clan path succeeds at once without a request.
		if (this.viewMode == ClanViewMode.YourClan)
		{
			var request = ((IServiceRequestFactory)this.serviceFactory).Create<YourClanRequest>();
			request.SetAnswer(new ServiceAnswer<ClanMemberSnapshot>(delegate (ClanMemberSnapshot a)
			{
				this.LoadClanEmblem(a, success);
			}, delegate (ServiceBehaviour a)
			{
				failure(a);
			})).Execute();
		}
		if (this.viewMode == ClanViewMode.AnotherClan)
		{
			var anotherRequest = ((IServiceRequestFactory)this.serviceFactory).Create<AnotherClanRequest>();
			anotherRequest.Inject(this.clanName);
			anotherRequest.SetAnswer(new ServiceAnswer<ClanMemberSnapshot>(delegate (ClanMemberSnapshot a)
			{
				this.LoadClanEmblem(a, success);
			}, delegate (ServiceBehaviour a)
			{
				failure(a);
			})).Execute();
		}
		if (this.viewMode == ClanViewMode.NoClan)
		{
			success();
		}
	}

	public IEnumerator LoadHeadersRoutine()
	{
		var finished = false;
		this.LoadHeaders(delegate
		{
			finished = true;
		}, delegate (ServiceBehaviour b)
		{
			Utility.Console.Log(string.Concat(ObfuscatedStrings.GetString(1517034436), this.GetType().Name));
			finished = true;
		});
		// Polled once per frame until either callback sets finished. A failure is only logged, so
		// the routine ends normally either way.
		while (!finished)
		{
			yield return null;
		}
	}

	private void LoadClanEmblem(ClanMemberSnapshot clanResult, System.Action success)
	{
		// Both callbacks store the texture, but only the second also calls success.
		this.avatarLoader.LoadAvatar(clanResult.clanInfo.ClanName, new System.Action<Texture2D>(this.SetEmblem), delegate (Texture2D texture)
		{
			this.SetEmblem(texture);
			success();
		}, true);
	}

	private void OnEmblemLoaded(Texture2D texture)
	{
		this.SetEmblem(texture);
		SafeEvent.SafeRaise(this.changed);
	}
}
