using System;
using Svelto.IoC;
using UnityEngine;

internal sealed class RobotSubmissionView : MonoBehaviour, IInjectionListener
{
	public UIInput nameInput;

	public UIInput descriptionInput;

	public UITexture thumbnailTexture;

	public UILabel costLabel;

	public UILabel priceLabel;

	public UIButton confirmButton;

	public event Action<string, string> OnUploadConfirmedEvent = delegate
	{
	};

	public event Action CameraTransformationUpdated = delegate
	{
	};

	public event Action CameraTransformationUpdateStopped = delegate
	{
	};

	[Inject]
	internal RobotUploadPresenter presenter { private get; set; }

	void IInjectionListener.OnDependenciesInjected()
	{
		presenter.BindSubmissionView(this);
	}

	public void Show(string robotName, Texture2D thumbnail, uint cost, uint price, bool canAfford)
	{
		base.gameObject.SetActive(true);
		nameInput.value = robotName;
		descriptionInput.value = string.Empty;
		UpdateThumbnail(thumbnail);
		costLabel.text = cost.ToString();
		priceLabel.text = price.ToString();
		confirmButton.isEnabled = canAfford;
	}

	public void UpdateThumbnail(Texture2D thumbnail)
	{
		thumbnailTexture.mainTexture = thumbnail;
	}

	public void OnConfirmClicked()
	{
		base.gameObject.SetActive(false);
		OnUploadConfirmedEvent(nameInput.value, descriptionInput.value);
	}

}
