using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;

internal abstract class NetworkTaskBase : IServiceRequest, IAnswerOnComplete
{
    private readonly ServiceBehaviour _behaviour;

    private readonly int _requestFlags;

    private bool _isSending;

    protected NetworkTaskBase(string errorTitle, string errorBody, int requestFlags)
    {
        _behaviour = new ServiceBehaviour(errorTitle, errorBody);
        _behaviour.SetMainBehaviour(Execute, StringTableBase<StringTable>.Instance.GetString("RETRY_AGAIN"));
        _requestFlags = requestFlags;
    }

    protected object FailedAnswer { get; set; }

    protected ServiceBehaviour serviceBehaviour
    {
        get { return _behaviour; }
    }

    public bool isDone { get; private set; }

    public bool IsSending
    {
        get { return _isSending; }
    }

    public int RequestFlags
    {
        get { return _requestFlags; }
    }

    public IServiceRequest SetAnswer(IServiceAnswer answer)
    {
        FailedAnswer = answer;

        return this;
    }

    public virtual void Execute()
    {
        GlobalEventHub.Instance().Register(new BusMessage(this));
    }

    internal OperationRequest GetOperationRequest(out byte channel)
    {
        channel = GetChannel();
        OperationRequest request = BuildOperationRequest();
        if (request.OperationCode == 0)
        {
            request.OperationCode = GetOperationCode();
        }
        if (request.Parameters == null)
        {
            request.Parameters = new Dictionary<byte, object>();
        }
        return request;
    }

    internal void OnSent()
    {
        _isSending = true;
    }

    internal void OnSendFailed(Exception exception)
    {
        _isSending = false;
        OnFailed(exception);
    }

    protected virtual short Priority()
    {
        return 0;
    }

    protected virtual byte GetChannel()
    {
        return 0;
    }

    protected virtual byte GetOperationCode()
    {
        throw new InvalidOperationException();
    }

    protected virtual OperationRequest BuildOperationRequest()
    {
        return new OperationRequest { OperationCode = GetOperationCode(), Parameters = new Dictionary<byte, object>() };
    }

    public virtual void OnOperationResponse(OperationResponse response)
    {
        HandleResponse(response);
    }

    protected virtual void HandleResponse(OperationResponse response)
    {
        if (ReadReturnCode(response) == 0)
        {
            _complete(response);
        }
        else
        {
            _OnAnswerError(response);
        }
    }

    protected virtual int ReadReturnCode(OperationResponse response)
    {
        return response.ReturnCode;
    }

    protected virtual void _complete(OperationResponse response)
    {
        try
        {
            ReadResponse(response);
            OnFinished();
        }
        catch (Exception exception)
        {
            OnFailed(exception);
            return;
        }

        IServiceAnswer answer = FailedAnswer as IServiceAnswer;
        if (answer != null && answer.succeed != null)
        {
            answer.succeed();
        }
    }

    protected virtual void ReadResponse(OperationResponse response)
    {
    }

    protected virtual void _OnAnswerError(OperationResponse response)
    {
        _behaviour.errorCode = ReadReturnCode(response);
        _behaviour.serverReason = response.DebugMessage;
        OnFailed(new Exception(response.DebugMessage));
    }

    protected void OnFinished()
    {
        _isSending = false;
        isDone = true;
        OnCompleted();
    }

    protected virtual void OnCompleted()
    {
    }

    protected virtual void OnFailed(Exception exception)
    {
        isDone = true;
        OnError(exception);
    }

    protected virtual void OnError(Exception exception)
    {
        _isSending = false;
        _behaviour.exceptionThrown = exception;
        IServiceAnswerBase answer = FailedAnswer as IServiceAnswerBase;
        if (answer != null && answer.failed != null)
        {
            answer.failed(_behaviour);
        }
        else
        {
            Utility.Console.LogException(exception);
        }
    }
}
