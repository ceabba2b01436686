using System;
using System.IO;
using Svelto.ServiceLayer;
using UnityEngine;

internal sealed class bhd : IServiceRequest, IServiceRequest<ThumbnailRequest>, IAnswerOnComplete<Texture2D>, ThumbnailServiceRequest
{
    private ThumbnailRequest _request;

    private IServiceAnswer<Texture2D> _answer;

    public void Inject(ThumbnailRequest request)
    {
        _request = request;
    }

    public IServiceRequest SetAnswer(IServiceAnswer<Texture2D> answer)
    {
        _answer = answer;
        return this;
    }

    public void Execute()
    {
        Texture2D texture;
        try
        {
            string path = DataPathHelper.ResolvePath(_request.Id);
            if (!File.Exists(path))
            {
                throw new FileNotFoundException(path);
            }
            texture = new Texture2D(2, 2);
            texture.LoadImage(File.ReadAllBytes(path));
            texture.name = _request.Id;
        }
        catch (Exception e)
        {
            if (_answer != null && _answer.failed != null)
            {
                ServiceBehaviour behaviour = new ServiceBehaviour(ObfuscatedStrings.GetString(1517074033), e.Message);
                behaviour.exceptionThrown = e;
                _answer.failed(behaviour);
            }
            return;
        }
        if (_answer != null && _answer.succeed != null)
        {
            _answer.succeed(texture);
        }
    }
}
