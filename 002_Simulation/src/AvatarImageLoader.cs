using System;
using Svelto.ServiceLayer;
using UnityEngine;

internal sealed class AvatarImageLoader
{
	public void LoadAvatar(string name, Action<Texture2D> onLoaded, Action<Texture2D> onFailed, bool forceReload)
	{
		Texture2D cached;
		if (!forceReload && SocialCache.iconCache.TryGetValue(name, out cached))
		{
			onLoaded(cached);
			return;
		}
		TextureDownloadRequest request = new TextureDownloadRequest();
		request.Inject(name);
		request.SetAnswer(new ServiceAnswer<Texture2D>(delegate(Texture2D texture)
		{
			SocialCache.iconCache[name] = texture;
			onLoaded(texture);
		}, delegate(ServiceBehaviour behaviour)
		{
			onFailed(null);
		}));
		request.Execute();
	}
}
