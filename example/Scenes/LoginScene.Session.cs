// The host's part for the session: the generic error dialogue prefab that ErrorReporter2 builds, and the login
// scene's objects under its Login script, joined as the scene joins them.
using UnityEngine;

public static class LoginSceneSession
{
    public static void Load(GameObject loaded)
    {
        if (Resources.Load<GameObject>("Frontend/Alert/GenericError").GetComponent<GenericErrorDialogue>() == null)
            Resources.Register("Frontend/Alert/GenericError", ErrorDialogue());
        Login.Login login = loaded.GetComponent<Login.Login>();
        if (login == null)
            return;
        login.LoginPanel = Child<UIPanel>(loaded, "LoginPanel");
        login.Username = Child<UIInput>(login.LoginPanel.gameObject, "Username");
        login.Password = Child<UIInput>(login.LoginPanel.gameObject, "Password");
        Child<UIButton>(login.LoginPanel.gameObject, "LoginButton").onClick.Add(new EventDelegate(login.OnLoginClicked));
        login.ErrorLabel = Child<UILabel>(login.LoginPanel.gameObject, "ErrorLabel");
        login.loadingScreen = Child<GenericLoadingScreen>(loaded, "LoadingScreen");
        login.loadingScreen.label = Child<UILabel>(login.loadingScreen.gameObject, "Label");
        login.loadingScreen.slider = Child<UISlider>(login.loadingScreen.gameObject, "Slider");
        Child<SteamCore>(loaded, "SteamCore");
        login.SteamLogin = Child<SteamLogin>(loaded, "SteamLogin");
        login.SteamLogin.LoginScript = login;
        login.SteamLogin.SteamLoginPanel = Child<UIPanel>(login.SteamLogin.gameObject, "SteamLoginPanel");
        login.EmailCapture = Child<Login.EmailCapture>(loaded, "EmailCapture");
        Login.EmailCaptureDialog dialog = Child<Login.EmailCaptureDialog>(login.EmailCapture.gameObject, "EmailCaptureDialog");
        dialog.Panel = Child<UIPanel>(dialog.gameObject, "Panel");
        dialog.EmailAddress = Child<UIInput>(dialog.Panel.gameObject, "EmailAddress");
        dialog.EmailAddressMessage = Child<UILabel>(dialog.Panel.gameObject, "EmailAddressMessage");
        dialog.Submit = Child<UIButton>(dialog.Panel.gameObject, "Submit");
        dialog.Submit.onClick.Add(new EventDelegate(dialog.OnSubmitClicked));
        dialog.Skip = Child<UIButton>(dialog.Panel.gameObject, "Skip");
        dialog.Skip.onClick.Add(new EventDelegate(dialog.OnSkipClicked));
        dialog.Cancel = Child<UIButton>(dialog.Panel.gameObject, "Cancel");
        dialog.Cancel.onClick.Add(new EventDelegate(dialog.OnCancelClicked));
        dialog.gameObject.SetActive(false);
        login.EmailCapture.CaptureEmailDialog = dialog;
    }

    static GameObject ErrorDialogue()
    {
        var prefab = new GameObject("GenericError");
        GenericErrorDialogue dialogue = prefab.AddComponent<GenericErrorDialogue>();
        dialogue.graphicHolder = new GameObject("Graphics");
        dialogue.graphicHolder.transform.SetParent(prefab.transform);
        dialogue.title = Child<UILabel>(dialogue.graphicHolder, "Title");
        dialogue.bodyText = Child<UILabel>(dialogue.graphicHolder, "Body");
        dialogue.okButton = Child<GenericErrorDialogueButton>(dialogue.graphicHolder, "OkButton");
        dialogue.okButtonText = Child<UILabel>(dialogue.okButton.gameObject, "Label");
        dialogue.cancelButton = Child<GenericErrorDialogueButton>(dialogue.graphicHolder, "CancelButton");
        dialogue.cancelButtonText = Child<UILabel>(dialogue.cancelButton.gameObject, "Label");
        dialogue.graphicHolder.SetActive(false);
        return prefab;
    }

    static T Child<T>(GameObject parent, string name) where T : Component
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child.AddComponent<T>();
    }
}
