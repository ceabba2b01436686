using Mothership;
using Robocraft.GUI;

internal abstract class MainSocialScreenPresenterBase : IFriendSectionController, IInjectionListener
{
	private FriendSectionViewBase _view;

	public virtual void OnDependenciesInjected()
	{
		OnInitialize();
	}

	public virtual void OnInitialize()
	{
	}

	public abstract FriendSectionType GetSectionType();

	void IFriendSectionController.SetView(FriendSectionViewBase view)
	{
		_view = view;
		_view.SetController(this);
		SetView(view);
	}

	public virtual void SetView(FriendSectionViewBase view)
	{
	}

	public virtual void HandleSocialMessage(SocialMessage message)
	{
	}

	public abstract void HandleGenericMessage(GenericComponentMessage message);

	public virtual void HandleMessage(object message)
	{
	}

	public void Show()
	{
		if (_view != null)
		{
			_view.Show();
		}
	}

	public void Hide()
	{
		if (_view != null)
		{
			_view.Hide();
		}
	}

	public void DispatchGenericMessage(GenericComponentMessage message)
	{
		if (_view != null)
		{
			_view.DispatchGenericMessage(message);
		}
	}

	protected void DispatchMessage(SocialMessage message)
	{
		if (_view != null)
		{
			_view.BubbleMessage(message);
		}
	}
}
