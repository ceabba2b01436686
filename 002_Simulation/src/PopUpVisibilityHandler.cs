/*
 * Shows a pop-up view when a Show message whose target matches the view's pop-up name arrives.
 * SetPopUpView must be called first; nothing here ever hides the view.
 */
using Mothership.GUI.Clan;
using Robocraft.GUI;

internal sealed class PopUpVisibilityHandler
{
    private PopUpView popUpView;

    public PopUpVisibilityHandler()
    {
    }

    public void OnMessage(object a)
    {
        if (a is GenericComponentMessage)
        {
            GenericComponentMessage genericComponentMessage = a as GenericComponentMessage;
            if (genericComponentMessage.Message == MessageType.Show && genericComponentMessage.Target == this.popUpView.popUpName)
            {
                this.popUpView.gameObject.SetActive(true);
            }
        }
    }

    public void SetPopUpView(PopUpView a)
    {
        this.popUpView = a;
    }
}
