using System;
using System.Collections;
using Svelto.IoC;
using UnityEngine;

internal sealed class ThumbnailCreator : MonoBehaviour, IInjectionListener
{
	public enum ThumbnailHandle
	{
		MomThumbnailHandle,
		GarageThumbnailHandle
	}

	public int thumbnailWidth = 256;

	public int thumbnailHeight = 256;

	public Camera[] thumbnailCameras = new Camera[0];

	public Behaviour depthOfField;

	private Texture2D _thumbnail;

	[Inject]
	internal GarageThumbnailLoader ThumbnailLoader { private get; set; }

	void IInjectionListener.OnDependenciesInjected()
	{
		ThumbnailLoader.SetThumbnailCreator(this);
	}

	public Texture2D AllocateNewThumbnail()
	{
		_thumbnail = new Texture2D(thumbnailWidth, thumbnailHeight);
		return _thumbnail;
	}

	public void RenderThumbnail(ThumbnailHandle handle, bool disableDepthOfField)
	{
		if (depthOfField != null)
		{
			depthOfField.enabled = !disableDepthOfField;
		}
		for (int i = 0; i < thumbnailCameras.Length; i++)
		{
			if (thumbnailCameras[i] != null)
			{
				thumbnailCameras[i].enabled = i == (int)handle;
			}
		}
		if (_thumbnail != null)
		{
			_thumbnail.Apply();
		}
	}

	public IEnumerator RenderGarageThumbnail(bool disableDepthOfField, Action onComplete)
	{
		yield return new WaitForEndOfFrame();
		RenderThumbnail(ThumbnailHandle.GarageThumbnailHandle, disableDepthOfField);
		onComplete();
	}
}
