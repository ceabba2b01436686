using System;

namespace Svelto.ServiceLayer
{
	public class ServiceBehaviour
	{
		public string errorTitle;
		public string errorBody;
		public int errorCode;
		public Exception exceptionThrown;
		public string mainText;
		public string alternativeText;
		public string serverReason;

		public ServiceBehaviour(string title, string body)
		{
			errorTitle = title;
			errorBody = body;
		}

		public Action MainBehaviour
		{
			get { return _mainBehaviour; }
		}

		public Action Alternative
		{
			get { return _alternativeBehaviour; }
		}

		public void SetMainBehaviour(Action behaviour, string text)
		{
			_mainBehaviour = behaviour;
			mainText = text;
		}

		public void SetAlternativeBehaviour(Action behaviour, string text)
		{
			_alternativeBehaviour = behaviour;
			alternativeText = text;
		}

		public void Failed(Exception exception, IServiceAnswerBase answer, bool showError)
		{
			exceptionThrown = exception;
			if (showError)
				Utility.Console.LogError(errorTitle + ": " + exception.Message, false);
			if (answer != null && answer.failed != null)
				answer.failed(this);
		}

		Action _mainBehaviour;
		Action _alternativeBehaviour;
	}
}
