/*
 * Builds one texture atlas out of clan logos. Inject supplies clan IDs mapped to clan info.
 * Execute starts one download per clan, in parallel, from a configured URL prefix plus the clan
 * ID. When every download is done, OnRequestComplete packs the textures into an atlas with a
 * rectangle per clan name, stores the answer in SocialCache and hands it to the answer's succeed
 * callback. Inject and SetAnswer must run before Execute.
 */
using System.Collections;
using System.Collections.Generic;
using Svelto.DataStructures;
using Svelto.ServiceLayer;
using Svelto.Tasks;
using UnityEngine;
using Utility;

/// <summary>
/// Request the clan logo sprite mapping for all clans
/// </summary>
sealed partial class LoadClanLogoSpriteMapRequest : IServiceRequest, ITask, IServiceRequest<IDictionary<string, SocialServiceLayer.ClanInfo>>, IAnswerOnComplete<ClanLogoAnswer>, IClanLogoRequest
{
	private IServiceAnswer<ClanLogoAnswer> _answer;
	private IDictionary<string, SocialServiceLayer.ClanInfo> _clansInfo;
	private Texture2D _fallbackClanLogo;
	private bool _isDone;

	/// <summary>
	/// Keyed by clan name, ignoring case, so two clans whose names differ only in case share one
	/// entry, and the download that finishes last wins.
	/// </summary>
	private readonly Dictionary<string, Texture2D> _clanLogos = new Dictionary<string, Texture2D>(System.StringComparer.OrdinalIgnoreCase);

	public LoadClanLogoSpriteMapRequest()
	{
		_fallbackClanLogo = Resources.Load<Texture2D>("Materials/Clocks/Clan_Default");
	}

	public bool isDone
	{
		get => _isDone;
		private set => _isDone = value;
	}

	public void Inject(IDictionary<string, SocialServiceLayer.ClanInfo> content)
	{
		_clansInfo = content;
	}

	public void Execute()
	{
		// If the config value is missing, this throws and no download starts.
		if(ConfigValues.TryGetValue<string>(ObfuscatedStrings.GetString(1517076534), out var subpath))
		{
			var task = new ParallelTaskCollection();
			
			foreach(var pair in _clansInfo)
			{
				var clanUID = pair.Key;
				var clanName = pair.Value.ClanName;
				Console.Log($"Clan is {clanName}");
				task.Add(FetchClanLogo(clanUID, clanName, subpath));
			}

			Console.Log("Loading clan skins bundle was completed");
			task.onComplete += OnRequestComplete;

			task.Run();
		}
		else
		{
			throw new System.Exception($"Could not get the asset subpath");
		}
	}

	public IServiceRequest SetAnswer(IServiceAnswer<ClanLogoAnswer> answer)
	{
		_answer = answer;

		return this;
	}

	IEnumerator FetchClanLogo(string clanUID, string clanName, string subpath)
	{
		WWW www = new WWW(subpath + clanUID);
		yield return new WWWEnumerator(www, -1f);
		// A failed download falls back to the default texture loaded in the constructor, so every
		// clan still gets a slot in the atlas.
		if (www.error != null)
		{
			_clanLogos[clanName] = _fallbackClanLogo;
		}
		else
		{
			_clanLogos[clanName] = www.texture;
		}
	}

	void OnRequestComplete()
	{
		Texture2D logoAtlas;
		ReadOnlyDictionary<string, Rect> logoRectMapping;
		TextureAtlasBuilder.Build(_clanLogos, out logoAtlas, out logoRectMapping);
		SocialCache.queuedCallback = new ClanLogoAnswer(logoAtlas, (IDictionary<string, Rect>)logoRectMapping);

		SetResult(SocialCache.queuedCallback);
	}

	void SetResult(ClanLogoAnswer spriteMapping)
	{
		if(_answer != null && _answer.succeed != null)
		{
			_answer.succeed(spriteMapping);
		}
		else
		{
			throw new System.Exception($"Answer wasn't set. I can't deliver the answer requested");
		}

		isDone = true;
	}
}
