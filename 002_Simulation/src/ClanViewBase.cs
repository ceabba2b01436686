using Mothership;
using Robocraft.GUI;
using Svelto.IoC;

internal abstract class ClanViewBase : IClanSectionController, IInjectionListener
{
	private ClanSectionViewBase _view;

	[Inject]
	internal ClanScreenPresenter SocialMessageBus { get; set; }

	protected UnityEngine.GameObject gameObject
	{
		get { return _view != null ? _view.gameObject : null; }
	}

	public virtual void OnDependenciesInjected()
	{
		Initialize();
	}

	public virtual void Initialize()
	{
	}

	public abstract ClanSectionType SectionType();

	void IClanSectionController.SetView(ClanSectionViewBase view)
	{
		_view = view;
		_view.SetController(this);
		SetView(view);
	}

	public virtual void SetView(ClanSectionViewBase view)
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
		RestoreState();
		OnShow();
	}

	public void Hide()
	{
		SaveState();
		OnHide();
		OnRemoved();
		if (_view != null)
		{
			_view.Hide();
		}
	}

	public virtual void OnShow()
	{
	}

	public virtual void OnHide()
	{
	}

	public virtual void OnRemoved()
	{
	}

	public virtual void SaveState()
	{
	}

	public virtual void RestoreState()
	{
	}

	public void DispatchGenericMessage(GenericComponentMessage message)
	{
		if (_view != null)
		{
			_view.DispatchGenericMessage(message);
		}
	}

	protected void SendClanMessage(SocialMessage message)
	{
		SocialMessageBus.SendClanMessage(message);
	}

	protected void BubbleSocialMessageUp(SocialMessage message)
	{
		SocialMessageBus.BubbleMessage(message);
	}

	protected void DispatchSignal<M>(M message)
	{
		SocialMessageBus.DispatchSignal(message);
	}
}
