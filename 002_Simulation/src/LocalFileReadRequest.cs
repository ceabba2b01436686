/*
 * Loads one local file into a static cache on the first Execute and answers every request with a
 * new List copy of those bytes. A missing file caches an empty array, so later calls do not look
 * for the file again.
 */
using Svelto.ServiceLayer;
using System.Collections.Generic;
using System.IO;

internal sealed class LocalFileReadRequest : IServiceRequest, IAnswerOnComplete<List<byte>>, ILocalFileRequest
{
    public IServiceRequest SetAnswer(IServiceAnswer<List<byte>> answer)
    {
        _answer = answer;
        return this;
    }

    public void Execute()
    {
        if (UiResourceCache.CachedPayload == null)
        {
            if (File.Exists(ObfuscatedStrings.GetString(1517059525)))
            {
                using (FileStream str = new FileStream(ObfuscatedStrings.GetString(1517059525), FileMode.Open, FileAccess.Read))
                {
                    UiResourceCache.CachedPayload = new byte[str.Length];
                    str.Read(UiResourceCache.CachedPayload, 0, (int)str.Length);
                }
            }
            else
                UiResourceCache.CachedPayload = new byte[0];
        }

        // Nothing is sent when no answer or no success handler is set.
        if (_answer != null && _answer.succeed != null)
            _answer.succeed(new List<byte>(UiResourceCache.CachedPayload));
	}

    IServiceAnswer<List<byte>> _answer;
}
