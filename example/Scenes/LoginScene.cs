// The login scene: the login panel, Steam sign-in and its dialogs, the e-mail capture dialogs and the anti-cheat
// client, joined as their fields say, each dialog hidden until the client shows it; after sign-in it loads the lobby,
// which is the garage scene.
using Login;
using UnityEngine;
using static SceneObjects;

public static class LoginScene
{
    public const string Name = "Login";

    public static void Load()
    {
        GameObject scene = Root(Name);
        global::Login.Login login = Add<global::Login.Login>(scene, view =>
        {
            view.LoginPanel = Widget<UIPanel>(view.gameObject, "LoginPanel");
            view.Username = Widget<UIInput>(view.LoginPanel.gameObject, "Username");
            view.Password = Widget<UIInput>(view.LoginPanel.gameObject, "Password");
            Button(view.LoginPanel.gameObject, "LoginButton", view.OnLoginClicked);
            view.ErrorLabel = Widget<UILabel>(view.LoginPanel.gameObject, "Error");
            view.loadingScreen = Widget<GenericLoadingScreen>(view.gameObject, "LoadingScreen");
            view.loadingScreen.label = Widget<UILabel>(view.loadingScreen.gameObject, "Label");
            view.loadingScreen.slider = Widget<UISlider>(view.loadingScreen.gameObject, "Slider");
        });
        login.SteamLogin = Add<SteamLogin>(scene, steam =>
        {
            steam.LoginScript = login;
            steam.SteamLoginPanel = Widget<UIPanel>(steam.gameObject, "SteamLoginPanel");
            steam.DisplayNameDialog = Dialog(steam.gameObject, "DisplayNameDialog");
            steam.PromptDialog = Dialog(steam.gameObject, "PromptDialog");
            steam.ConfirmationDialog = Dialog(steam.gameObject, "ConfirmationDialog");
        });
        Add<SteamCore>(scene);
        login.EmailCapture = Add<EmailCapture>(scene, capture =>
        {
            capture.CaptureEmailDialog = Add<EmailCaptureDialog>(capture.gameObject, dialog =>
            {
                dialog.Panel = dialog.gameObject.AddComponent<UIPanel>();
                dialog.EmailAddress = Widget<UIInput>(dialog.gameObject, "EmailAddress");
                dialog.EmailAddressMessage = Widget<UILabel>(dialog.gameObject, "EmailAddressMessage");
                dialog.Submit = Button(dialog.gameObject, "Submit", dialog.OnSubmitClicked);
                dialog.Skip = Button(dialog.gameObject, "Skip", dialog.OnSkipClicked);
                dialog.Cancel = Button(dialog.gameObject, "Cancel", dialog.OnCancelClicked);
            });
            capture.ValidateEmailDialog = Add<EmailReminderDialog>(capture.gameObject, dialog =>
            {
                dialog.Panel = dialog.gameObject.AddComponent<UIPanel>();
                dialog.Submit = Widget<UIButton>(dialog.gameObject, "Submit");
                dialog.Skip = Widget<UIButton>(dialog.gameObject, "Skip");
                dialog.Cancel = Widget<UIButton>(dialog.gameObject, "Cancel");
                dialog.EmailResendDialog = Add<EmailResendDialog>(capture.gameObject, resend =>
                {
                    resend.Panel = resend.gameObject.AddComponent<UIPanel>();
                    resend.EmailAddress = Widget<UIInput>(resend.gameObject, "EmailAddress");
                    resend.EmailAddressMessage = Widget<UILabel>(resend.gameObject, "EmailAddressMessage");
                    resend.Submit = Button(resend.gameObject, "Submit", resend.OnClickSubmitButton);
                    resend.loadingScreen = Widget<GenericLoadingScreen>(resend.gameObject, "LoadingScreen");
                    resend.tooManyEmailConfirmationDialog = Add<TooManyEmailConfirmationDialog>(capture.gameObject, tooMany =>
                    {
                        tooMany.Panel = tooMany.gameObject.AddComponent<UIPanel>();
                        tooMany.Submit = Widget<UIButton>(tooMany.gameObject, "Submit");
                    });
                });
            });
            capture.Reward3Dialog = Add<EmailRewardDialog>(capture.gameObject, dialog =>
            {
                dialog.Panel = dialog.gameObject.AddComponent<UIPanel>();
                dialog.Reward1Day = Widget<UILabel>(dialog.gameObject, "Reward1Day");
                dialog.Reward3Day = Widget<UILabel>(dialog.gameObject, "Reward3Day");
                dialog.Submit = Widget<UIButton>(dialog.gameObject, "Submit");
            });
            EmailResendDialog resendDialog = capture.ValidateEmailDialog.EmailResendDialog;
            foreach (MonoBehaviour dialog in new MonoBehaviour[] { capture.CaptureEmailDialog, capture.ValidateEmailDialog, resendDialog,
                resendDialog.loadingScreen, resendDialog.tooManyEmailConfirmationDialog, capture.Reward3Dialog })
                dialog.gameObject.SetActive(false);
        });
        Root("EasyAntiCheat").AddComponent<EasyAntiCheatClient>();
    }

    static InputDialog Dialog(GameObject parent, string name)
    {
        InputDialog dialog = Child(parent, name).AddComponent<InputDialog>();
        dialog.Input = Widget<UIInput>(dialog.gameObject, "Input");
        dialog.Message = Widget<UILabel>(dialog.gameObject, "Message");
        dialog.Toggle = Widget<UIToggle>(dialog.gameObject, "Toggle");
        dialog.AcceptButton = Widget<UIButton>(dialog.gameObject, "Accept");
        dialog.CancelButton = Widget<UIButton>(dialog.gameObject, "Cancel");
        dialog.Close();
        return dialog;
    }
}
