using UnityEngine;

internal sealed class WeaponReorderCursor : MonoBehaviour
{
    public UISprite weaponSprite;

    public void ShowSpriteAndActivate(string spriteName)
    {
        if (weaponSprite != null)
        {
            weaponSprite.spriteName = spriteName;
        }
        gameObject.SetActive(true);
        FollowPointer();
    }

    public void Deactivate()
    {
        gameObject.SetActive(false);
    }

    void Update()
    {
        FollowPointer();
    }

    void FollowPointer()
    {
        Camera uiCamera = UICamera.mainCamera;
        if (uiCamera == null)
        {
            return;
        }
        Vector3 position = uiCamera.ScreenToWorldPoint(Input.mousePosition);
        position.z = transform.position.z;
        transform.position = position;
    }
}
