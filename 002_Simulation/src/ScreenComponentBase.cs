/*
 * Base for GUI components that hold a name, a view and a ClanSearchContext presenter. Subclasses
 * supply the view and override the change and refresh hooks. Show and Hide messages and the
 * apply/deactivate methods drive the view.
 */
using System;
using Robocraft.GUI;

internal abstract class ScreenComponentBase : GuiComponentBase, GuiComponent
{
    string _name;
    ClanSearchContext _presenter;

    public abstract IComponentView GetView();

    public abstract void SetView(IComponentView view);

    protected ClanSearchContext GetPresenter()
    {
        return _presenter;
    }

    public string GetName()
    {
        return _name;
    }

    public void RenameGUIElement(string name)
    {
        _name = name;
    }

    public void SetPresenter(ClanSearchContext presenter)
    {
        // Listeners move from the old presenter to the new one, but only where a presenter
        // implements IClanViewModel. Removal with new delegates still matches because they wrap
        // the same instance methods.
        IClanViewModel previousModel = _presenter as IClanViewModel;
        if (previousModel != null)
        {
            previousModel.RemoveValueChangedListener(new Action<int>(OnValueChanged));
            previousModel.RemoveRefreshListener(new Action(OnRefresh));
        }

        _presenter = presenter;

        IClanViewModel newModel = _presenter as IClanViewModel;
        if (newModel != null)
        {
            newModel.AddValueChangedListener(new Action<int>(OnValueChanged));
            newModel.AddRefreshListener(new Action(OnRefresh));
        }
    }

    protected virtual void OnValueChanged(int value)
    {
    }

    protected virtual void OnRefresh()
    {
    }

    public virtual void ApplyModifications()
    {
        GetView().Setup();
        GetView().Show();
    }

    public virtual void Deactivate()
    {
        GetView().Hide();
    }

    public virtual void HandleMessage(GenericComponentMessage message)
    {
        // Message types other than Show and Hide are ignored.
        switch (message.Message)
        {
            case MessageType.Show:
                GetView().Show();
                break;
            case MessageType.Hide:
                GetView().Hide();
                break;
        }
    }
}
