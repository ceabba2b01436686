/*
 * Drives the post-login e-mail flow as a chain of dialogs chosen from the user's reward and prompt
 * flags. PromptForEmailCaptureIfRequired stores the caller's callback, and every path ends by
 * calling it, either through OnFinished, which clears it, or directly. Submit callbacks call the
 * e-mail service, copy the returned address and flags onto the signed-in user, then run a
 * follow-up action. The never-again choice is kept in PlayerPrefs per username.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Services.Users;
using UnityEngine;

namespace Login
{
    public class EmailCapture : MonoBehaviour
    {
        public EmailCaptureDialog CaptureEmailDialog;
        public EmailReminderDialog ValidateEmailDialog;
        public EmailRewardDialog Reward3Dialog;

        Action _onFinished;

        /// <summary>
        /// Calls and clears the stored callback, so it must run at most once per prompt; a second
        /// call throws on the null field.
        /// </summary>
        void OnFinished()
        {
            _onFinished();
            _onFinished = null;
        }

        public void PromptForEmailCaptureIfRequired(
            Authentication.User user,
            Action onFinished)
        {
            string line2;
            _onFinished = onFinished;

            ConfigValues.TryGetValue("CurrentTestCase", out line2);
            // With the never-again flag or the matching test-case config value, no capture or
            // reminder dialog is shown; only the reward dialog may appear before finishing.
            if (GetNeverAgain()
                || line2 == "KCK-3102 Do not prompt for email")
            {
                if (!TryDisplayCongratulationsDialog(user, _onFinished))
                {
                    _onFinished();
                }
            }
            else
            {
                // DisplayAwards returns an action that is invoked at once. This lambda either runs
                // directly when no award or reminder dialog is chosen, or is handed to the reward
                // dialog as its finish callback.
                DisplayAwards(user, () =>
                {
                    var noEmailReward = user.Flags.All(flag => flag != "RECEIVED_VALID_EMAIL_REWARD");
                    // Users with neither the valid-email reward nor the validate prompt flag get
                    // the capture dialog, and a successful submit re-runs the award check before
                    // finishing.
                    if (noEmailReward && user.Flags.All(flag => flag != "PROMPT_VALIDATE_EMAIL"))
                    {
                        CaptureEmailDialog.Show(
                            UpdateEmailAddress(DisplayAwards(user)),
                            OnFinished,
                            DontAskAgain());
                    }
                    else if (user.Flags.All(flag => flag != "RECEIVED_VALID_EMAIL_AND_CONTACT_PREFERENCES_REWARD")
                        && user.Flags.All(flag => flag != "RECEIVED_EMAIL_OPT_OUT_3_REWARD"))
                    {
                        DisplayValidateEmailDialog(user);
                    }
                    else
                    {
                        onFinished();
                    }
                })();
            }
        }

        void DisplayValidateEmailDialog(
            Authentication.User user)
        {
            ValidateEmailDialog.Show(
                UpdateEmailAddress(OnFinished),
                OnFinished,
                DontAskAgain());
        }

        bool TryDisplayCongratulationsDialog(
            Authentication.User user,
            Action onFinished)
        {
            // Only the combined e-mail and contact reward flag triggers this dialog; the caller's
            // callback is handed to the dialog instead of being run here.
            bool isReward3 = user.Flags.Any(flag => flag == "RECEIVED_VALID_EMAIL_AND_CONTACT_PREFERENCES_REWARD");
            if (isReward3)
            {
                Reward3Dialog.Show("RECEIVED_VALID_EMAIL_AND_CONTACT_PREFERENCES_REWARD", onFinished);
                return true;
            }

            return false;
        }
    
        Action DisplayAwards(Authentication.User user)
        {
            return DisplayAwards(user, OnFinished);
        }

        Action DisplayAwards(
            Authentication.User user,
            Action onFinished)
        {
            return (() =>
            {
                var validEmail =
                    user.Flags.Any(flag => flag == "RECEIVED_VALID_EMAIL_REWARD");
                var nonEmail =
                    user.Flags.Any(flag => flag == "PROMPT_VALIDATE_EMAIL");

                var validEmailAndContact =
                    user.Flags.Any(flag => flag == "RECEIVED_VALID_EMAIL_AND_CONTACT_PREFERENCES_REWARD")
                    || user.Flags.Any(flag => flag == "RECEIVED_EMAIL_OPT_OUT_3_REWARD");

                if (TryDisplayCongratulationsDialog(user, onFinished))
                {
                    // ok
                }
                else if ((validEmail || nonEmail)
                    && !validEmailAndContact)
                {
                    DisplayValidateEmailDialog(user);
                }
                else
                {
                    onFinished();
                }
            });
        }

        static bool GetNeverAgain()
        {
            // The key embeds the username, so each account on the device has its own flag; only a
            // stored 1 counts as set.
            return PlayerPrefs.GetInt(string.Format(
                "EmailCaptureDialog_{0}_NeverAgain",
                    Authentication.User.Instance().Username), 0) == 1;
        }

        static Action<string, Action, Action<Exception>> UpdateEmailAddress(Action alert)
        {
            return (email, onSuccess, onFailure) =>
            {
                Debug.Log("Web API (api/update_current) PATCH request");

                new EmailService().UpdateEmailAddress(
                    email,
                    (dictionary) =>
                    {
                        // Runs after the service succeeds. The returned address and, when present
                        // as a list, the returned flags replace the signed-in user's values before
                        // the dialog's success callback and then alert run.
                        Authentication.User.Instance().EmailAddress = dictionary["email"] as string;
                        var val = dictionary["flags"] as List<object>;
                        if (val != null)
                        {
                            Authentication.User.Instance().Flags =
                                val.Select((flag) => (string)flag).ToList();
                        }
                        onSuccess();
                        alert();
                    },
                    onFailure);
            };
        }

        Action DontAskAgain()
        {
            return () =>
            {
                Debug.Log("Don't ask for email address again");
                PlayerPrefs.SetInt(
                    string.Format(
                        "EmailCaptureDialog_{0}_NeverAgain",
                            Authentication.User.Instance().Username),
                    1);
                PlayerPrefs.Save();
                OnFinished();
            };
        }
    }
}
