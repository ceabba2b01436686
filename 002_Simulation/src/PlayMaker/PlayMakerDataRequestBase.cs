/*
 * Generic carriers that the router passes between the FSM nodes and the game. A request stores its
 * input parameters and a callback. The game side reads the input through GetInputParameters and
 * hands back a result with AssignResults, and Execute then invokes the callback. The two-type form
 * preallocates a default result so Execute always has one; the one-type form only signals
 * completion.
 */
using System;


namespace PlayMaker
{
    /// <summary>
    /// Completion-only request: AssignResults discards whatever is passed, and Execute calls the
    /// parameterless callback if one was given.
    /// </summary>
    public class PlayMakerDataRequestBase<INPUTTYPE> : IPlayMakerDataRequest where INPUTTYPE : IPlaymakerRequestInputParameters
    {
        private readonly INPUTTYPE inputParameters;

        private readonly Action callbackOnReturns;

        public PlayMakerDataRequestBase(INPUTTYPE inputParameters, Action callback)
        {
            this.inputParameters = inputParameters;
            this.callbackOnReturns = callback;
        }

        void IPlayMakerDataRequest.AssignResults<T>(T dataProvidedObject)
        {
        }

        void IPlayMakerDataRequest.Execute()
        {
            if (this.callbackOnReturns != null)
            {
                this.callbackOnReturns.Invoke();
            }
        }

        IPlaymakerRequestInputParameters IPlayMakerDataRequest.GetInputParameters()
        {
            return this.inputParameters;
        }

        T IPlayMakerDataRequest.GetInputParameters<T>()
        {
            // The as cast gives null when the stored input is not a T or was null to begin with.
            var objectToReturn = this.inputParameters as T;
            return objectToReturn;
        }
    }

    public class PlayMakerDataRequestBase<INPUTTYPE, RETURNTYPE> : IPlayMakerDataRequest
        where INPUTTYPE : IPlaymakerRequestInputParameters
        where RETURNTYPE : class, IPlaymakerRequestReturnResults, new()
    {
        private readonly INPUTTYPE inputParameters2;

		private RETURNTYPE returnResults;

        private readonly Action<RETURNTYPE> resultCallback;

        public PlayMakerDataRequestBase(INPUTTYPE inputParameters, Action<RETURNTYPE> callback)
        {
            this.inputParameters2 = inputParameters;
            // A fresh result set to defaults, so Execute without any AssignResults still passes
            // the node a filled object, such as an empty cube name.
            this.returnResults = new RETURNTYPE();
            this.returnResults.SetDefaultReturnResults();
            this.resultCallback = callback;
        }

        void IPlayMakerDataRequest.AssignResults<T>(T receivedResult)
        {
            // A result of any other type makes the cast give null, and that null replaces the
            // default and reaches the callback.
            RETURNTYPE returnResultDataObject = receivedResult as RETURNTYPE;
            this.returnResults = returnResultDataObject;
        }

        void IPlayMakerDataRequest.Execute()
        {
            // A null callback is skipped, so Execute then has no visible effect.
            if (this.resultCallback != null)
            {
                this.resultCallback.Invoke(this.returnResults);
            }
        }

        IPlaymakerRequestInputParameters IPlayMakerDataRequest.GetInputParameters()
        {
            return this.inputParameters2;
        }

        T IPlayMakerDataRequest.GetInputParameters<T>()
        {
            var objectToReturn = this.inputParameters2 as T;
            return objectToReturn;
        }
    }

    public class PlaymakerDataprovidedResult<T> : IPlaymakerDataprovidedResult
    {
        private T result;

		public PlaymakerDataprovidedResult ()
		{
		}

        /// <summary>
        /// Exposes T through the interface, so code holding only the interface can see which result
        /// type this object carries.
        /// </summary>
        Type IPlaymakerDataprovidedResult.ReturnType
        {
            get
            {
                return typeof(T);
            }
        }

        public T Result
        {
            // Holds default(T) until SetResult is called.
            get { return this.result; }
        }

        public void SetResult(T result)
        {
            this.result = result;
        }
    }

    public class PlaymakerRequestEmptyInputParameters : IPlaymakerRequestInputParameters
    {
        public PlaymakerRequestEmptyInputParameters()
        {
        }

        void IPlaymakerRequestInputParameters.Clear()
        {
        }
    }
}
