using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using RoboCraft.MiniJSON;
using Svelto.Tasks;
using UnityEngine;

namespace Assets.Scripts.Services.Users
{
    public class EmailService
    {
        private const string UpdateCurrentUserPath = "api/update_current";

        public void UpdateEmailAddress(string email, Action<Dictionary<string, object>> onSuccess, Action<Exception> onFailure)
        {
            Dictionary<string, object> data = new Dictionary<string, object> { { "email", email } };
            TaskRunner.Instance.Run(Send(data, onSuccess, onFailure));
        }

        private static IEnumerator Send(Dictionary<string, object> data, Action<Dictionary<string, object>> onSuccess, Action<Exception> onFailure)
        {
            WWW result = null;
            yield return RoboAuthService.WaitForWebService(UpdateCurrentUserPath, data, (WWW response) => result = response);
            if (result == null)
            {
                onFailure(new Exception());
                yield break;
            }
            if (result.error != null)
            {
                onFailure(ToException(result.error));
                yield break;
            }
            Dictionary<string, object> answer = Json.Deserialize(Encoding.UTF8.GetString(result.bytes)) as Dictionary<string, object>;
            if (answer == null)
            {
                onFailure(new Exception());
                yield break;
            }
            onSuccess(answer);
        }

        private static Exception ToException(string error)
        {
            if (error.Contains("409"))
            {
                return new DuplicateEmailAddressException();
            }
            if (error.Contains("429"))
            {
                return new TooManyConfirmationCodesException();
            }
            return new Exception(error);
        }
    }
}
