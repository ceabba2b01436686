using UnityEngine;

internal sealed class AvatarHider : MonoBehaviour
{
	public GameObject avatar;

	public Transform avatarCamera;

	private Vector3 _defaultCameraPosition;

	private Quaternion _defaultCameraRotation;

	private void Awake()
	{
		if (avatarCamera != null)
		{
			_defaultCameraPosition = avatarCamera.localPosition;
			_defaultCameraRotation = avatarCamera.localRotation;
		}
	}

	public void HideAvatar()
	{
		if (avatar != null)
		{
			avatar.SetActive(false);
		}
	}

	public void ShowAvatar()
	{
		if (avatar != null)
		{
			avatar.SetActive(true);
		}
	}

	public void ResetCameraPositionAndRotationToDefault()
	{
		if (avatarCamera != null)
		{
			avatarCamera.localPosition = _defaultCameraPosition;
			avatarCamera.localRotation = _defaultCameraRotation;
		}
	}
}
