using System;
using System.IO;
using Svelto.ServiceLayer;

internal sealed class dvb : IServiceRequest, IServiceRequest<ThumbnailData>, ThumbnailStoreCommand
{
    ThumbnailData _thumbnail;

    public void Inject(ThumbnailData dependency)
    {
        _thumbnail = dependency;
    }

    public void Execute()
    {
        try
        {
            File.WriteAllBytes(DataPathHelper.ResolvePath(_thumbnail.Name), _thumbnail.Thumbnail.EncodeToPNG());
        }
        catch (Exception e)
        {
            Utility.Console.LogException(e);
        }
    }
}
