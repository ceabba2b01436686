/*
 * Service request that writes an injected byte array to a fixed file path. It keeps the same array
 * in UiResourceCache.CachedPayload and passes it to a success callback when one was set through
 * SetAnswer.
 */
using System.IO;
using Svelto.ServiceLayer;

internal sealed class FileSaveRequest : IServiceRequest, IAnswerOnComplete<byte[]>, IServiceRequest<byte[]>, IInjectableRequest, dff
{
    public FileSaveRequest()
    {
        this.data = null;
    }

    public void Inject(byte[] data)
    {
        this.data = data;
    }

    public IServiceRequest SetAnswer(IServiceAnswer<byte[]> serviceAnswer)
    {
        this.answer = serviceAnswer;
        return this as IServiceRequest;
    }

    public void Execute()
    {
        // FileMode.Create truncates any existing file. Inject must have supplied data before
        // Execute runs. If the write throws, neither the cache nor the callback is reached.
        using (FileStream fileStream = new FileStream(ObfuscatedStrings.GetString(1517059525), FileMode.Create, FileAccess.Write))
        {
            fileStream.Write(this.data, 0, this.data.Length);
        }
        UiResourceCache.CachedPayload = this.data;
        if (this.answer != null && this.answer.succeed != null)
        {
            this.answer.succeed(this.data);
        }
    }

    private byte[] data;

    private IServiceAnswer<byte[]> answer;
}
