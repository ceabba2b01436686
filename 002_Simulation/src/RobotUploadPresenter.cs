/*
 * Drives the upload of the current robot. After injection it requests the cost settings, the
 * upload count and limit, and the cube rarities. An upload trigger runs TryUpload's checks in
 * order; if they all pass it loads the shard balance, renders a thumbnail and shows the submission
 * view with the computed costs. Confirming there sends the robot with its thumbnail behind a
 * loading screen. A success raises the upload count, and each match start lowers it by one, down
 * to zero. The views and thumbnail creator must be bound before any trigger fires, because the
 * handlers use them directly.
 */
using System;
using System.Collections.Generic;
using Mothership;
using Mothership.Garage;
using Mothership.Garage.Thumbnail;
using Services.Web.Photon;
using Svelto.Command.Dispatcher;
using Svelto.DataStructures;
using Svelto.ES.Legacy;
using Svelto.IoC;
using Svelto.ServiceLayer;
using UnityEngine;
using Utility;

internal sealed class RobotUploadPresenter : IInjectionListener
{
	/// <summary>
	/// Keyed by cube type ID; null until the rarity request answers.
	/// </summary>
	private IDictionary<uint, CubeRarityData> _cubeRarities;
	private float _costOffset;
	private float _costBias;
	private uint _uploadLimit;
	/// <summary>
	/// Count and limit both stay zero until the count request answers, so until then 0 &gt;= 0
	/// makes TryUpload report the limit error.
	/// </summary>
	private uint _uploadCount;
	private float _costScale;
	private RobotSubmissionView _submissionView;
	private Texture2D _thumbnail;
	private ThumbnailCreator _thumbnailCreator;
	private TriggerUploadView _triggerUploadView;

	[Inject]
	internal ProfileStore ProfileService { private get; set; }
	[Inject]
	internal IServiceRequestFactory ServiceRequests { private get; set; }
	[Inject]
	internal LoadingIndicator LoadingOverlay { private get; set; }
	[Inject]
	internal EventHub ScreenEvents { private get; set; }
	[Inject]
	internal CoroutineRunner InventoryService { private get; set; }
	[Inject]
	internal ICubeStorage RequestDispatcher { private get; set; }
	[Inject]
	internal PreGameValidator ReadinessChecker { private get; set; }
	[Inject]
	internal CubeWorld SelectedCubes { private get; set; }

	void IInjectionListener.OnDependenciesInjected()
	{
		UploadCostRequest uploadCostRequest = this.ServiceRequests.Create<UploadCostRequest>();
		uploadCostRequest.SetAnswer(new ServiceAnswer<SpawnConfig>(new Action<SpawnConfig>(this.OnCostConfigLoaded)));
		uploadCostRequest.Execute();
		UploadCountRequest uploadCountRequest = this.ServiceRequests.Create<UploadCountRequest>();
		uploadCountRequest.SetAnswer(new ServiceAnswer<UintPair2>(delegate(UintPair2 a)
		{
			// The first value of the pair is the current count and the second is the limit.
			this._uploadCount = a.GetFirst();
			this._uploadLimit = a.GetSecond();
		}));
		uploadCountRequest.Execute();
		CubeRarityRequest cubeRarityRequest = this.ServiceRequests.Create<CubeRarityRequest>();
		cubeRarityRequest.SetAnswer(new ServiceAnswer<ReadOnlyDictionary<uint, CubeRarityData>>(new Action<ReadOnlyDictionary<uint, CubeRarityData>>(this.OnRaritiesLoaded)));
		cubeRarityRequest.Execute();
		this.ScreenEvents.AddMatchStartedListener(new Action(this.OnMatchStarted));
	}
	public void RetryUpload()
	{
		this.TryUpload();
	}
	public void BindUploadView(TriggerUploadView view)
	{
		this._triggerUploadView = view;
		this._triggerUploadView.OnTriggerUploadRequestedEvent += new Action(this.TryUpload);
	}
	public void BindSubmissionView(RobotSubmissionView view)
	{
		this._submissionView = view;
		this._submissionView.OnUploadConfirmedEvent += delegate(string name, string description)
		{
			// The same key string shows the loading screen here and hides it on both the error
			// path and in OnUploadCompleted, so the three must match.
			this.LoadingOverlay.ShowLoadingScreen(ObfuscatedStrings.GetString(1517044008), false);
			// Builds the entry from the profile's current slot, the name and description typed in
			// the view, and the last thumbnail rendered.
			MenuEntry value = new MenuEntry((int)this.ProfileService.GetCurrentSlot(), name, description, this._thumbnail);
			UploadRobotRequest uploadRobotRequest = this.ServiceRequests.Create<UploadRobotRequest, MenuEntry>(value);
			uploadRobotRequest.SetAnswer(new ServiceAnswer<bool>(new Action<bool>(this.OnUploadCompleted), delegate(ServiceBehaviour errorInfo)
			{
				this.LoadingOverlay.HideLoadingScreen(ObfuscatedStrings.GetString(1517044008));
				ErrorReporter2.ShowError(errorInfo);
			}));
			uploadRobotRequest.Execute();
		};
		this._submissionView.CameraTransformationUpdated += delegate()
		{
			// UpdateThumbnail gets true while the camera moves and false once it stops, and passes
			// the inverse on to RenderThumbnail.
			this.UpdateThumbnail(true);
		};
		this._submissionView.CameraTransformationUpdateStopped += delegate()
		{
			this.UpdateThumbnail(false);
		};
	}
	public void BindThumbnailCreator(ThumbnailCreator thumbnailCreator)
	{
		this._thumbnailCreator = thumbnailCreator;
	}
	private void OnCostConfigLoaded(SpawnConfig response)
	{
		this._costScale = response.GetScale();
		this._costOffset = response.GetOffset();
		this._costBias = response.GetBias();
	}

	private void TryUpload()
	{
		// Checks run in order, and the first one to fail shows its message and stops the upload:
		// pending profile changes, then the upload limit, then a Blocked or Skipped start state
		// from the validator.
		bool flag = this.ProfileService.GetPendingChangeCount() != 0u;
		bool flag2 = flag;
		if (flag2)
		{
			this._triggerUploadView.ShowUploadError(StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517045758)));
		}
		else
		{
			bool flag3 = this._uploadCount >= this._uploadLimit;
			bool flag4 = flag3;
			if (flag4)
			{
				this._triggerUploadView.ShowUploadError(StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517045720)));
			}
			else
			{
				PreGameValidator.StartState cubeCountError = this.ReadinessChecker.GetStartState();
				switch (cubeCountError)
				{
				case PreGameValidator.StartState.Blocked:
					this._triggerUploadView.ShowUploadError(StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517045682)));
					return;
				case PreGameValidator.StartState.Skipped:
					this._triggerUploadView.ShowUploadError(StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517045647)));
					return;
				default:
				{
					// Cubes not obtainable from crates are gathered with counts; if there are any,
					// the missing-cubes prompt replaces the upload.
					List<CubesInfo> nonForgedCubes = this.GetNonCrateCubes();
					bool flag5 = nonForgedCubes.Count > 0;
					if (flag5)
					{
						this.InventoryService.ShowMissingCubes(nonForgedCubes);
					}
					else
					{
						// Only when every check passes is the shard balance loaded; the flow
						// continues in OnShardsLoaded.
						this.RequestDispatcher.Load(new Action<long>(this.OnShardsLoaded));
					}
					break;
				}
				}
			}
		}
	}

	private void ShowUploadError(string errorMessage)
	{
		this._triggerUploadView.ShowUploadError(errorMessage);
	}
	private void OnShardsLoaded(long shardAmount)
	{
		// A new thumbnail texture is allocated each time the submission view opens.
		this._thumbnail = this._thumbnailCreator.AllocateNewThumbnail();
		this._thumbnailCreator.RenderThumbnail(ThumbnailCreator.ThumbnailHandle.MomThumbnailHandle, true);
		// The base sums forgeCost over every active block, and the offset adds a rounded-up share
		// of that sum. Scale and bias each give a rounded-up multiple of the result. Example: base
		// 100, offset 0.1, scale 2, bias 0.5 gives 110, a scaled cost of 220 and a bias cost of
		// 55.
		uint num = 0u;
		foreach (Block current in this.SelectedCubes.GetActiveBlocks())
		{
			CubeTypeID cubeType = current.GetPersistentCubeData().cubeType;
			CubeRarityData cubeRarityData = this._cubeRarities[cubeType.ID];
			num += (uint)cubeRarityData.forgeCost;
		}
		num += (uint)Math.Ceiling((double)num * (double)this._costOffset);
		uint num2 = (uint)Math.Ceiling((double)num * (double)this._costScale);
		// Only the scaled cost is compared with the shard balance to decide whether the upload is
		// affordable.
		bool flag = (long)num2 <= shardAmount;
		this._submissionView.Show(this.ProfileService.GetRobotName(), this._thumbnail, (uint)Math.Ceiling((double)num * (double)this._costBias), num2, flag);
	}
	private void UpdateThumbnail(bool disableDepthOfField)
	{
		bool disableDepthOfField2 = !disableDepthOfField;
		this._thumbnailCreator.RenderThumbnail(ThumbnailCreator.ThumbnailHandle.MomThumbnailHandle, disableDepthOfField2);
		this._submissionView.UpdateThumbnail(this._thumbnail);
	}
	private void OnUploadCompleted(bool success)
	{
		bool flag = success;
		if (flag)
		{
			// A success counts toward the limit locally, without asking the server for the count
			// again.
			this._uploadCount++;
		}
		else
		{
			string title = StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517074033));
			string message = StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517045605));
			string buttonLabel = StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517075777));
			ErrorReporter2.ShowError(new ErrorDialogData(title, message, buttonLabel), null, true);
		}
		this.LoadingOverlay.HideLoadingScreen(ObfuscatedStrings.GetString(1517044008));
		// Storage is reloaded with no callback after every attempt, whether it succeeded or
		// failed.
		this.RequestDispatcher.Load(null);
	}
	private void OnMatchStarted()
	{
		// The guard keeps the unsigned count from wrapping below zero.
		if (this._uploadCount > 0u)
		{
			this._uploadCount--;
		}
	}
	private void OnRaritiesLoaded(ReadOnlyDictionary<uint, CubeRarityData> response)
	{
		this._cubeRarities = (IDictionary<uint, CubeRarityData>)response;
	}
	private List<CubesInfo> GetNonCrateCubes()
	{
		Dictionary<CubeTypeID, CubesInfo> dictionary = new Dictionary<CubeTypeID, CubesInfo>();
		foreach (Block current in this.SelectedCubes.GetActiveBlocks())
		{
			CubeTypeID cubeType = current.GetPersistentCubeData().cubeType;
			CubeRarityData cubeRarityData = this._cubeRarities[cubeType.ID];
			// Groups the blocks whose rarity data marks them as not in crates by cube type.
			bool flag = !cubeRarityData.inCrate;
			if (flag)
			{
				bool flag2 = dictionary.ContainsKey(cubeType);
				if (flag2)
				{
					// A repeated type has its stored count raised by one; the first occurrence
					// starts at 1.
					CubesInfo value = dictionary[cubeType];
					value.count += 1u;
					dictionary[cubeType] = value;
				}
				else
				{
					dictionary[cubeType] = new CubesInfo(1u, cubeRarityData.rarity, cubeRarityData.name);
				}
			}
		}
		return new List<CubesInfo>(dictionary.Values);
	}
}
