// Stand-in for NGUI's UICamera.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public class MouseOrTouch
    {
        public Vector2 pos;
        public Vector2 delta;
        public GameObject current;
        public GameObject pressed;
    }

    public static List<UICamera> list = new List<UICamera>();

    public static GameObject hoveredObject;

    public static GameObject fallThrough;

    public static Camera currentCamera;

    public static MouseOrTouch currentTouch;

    public static int currentTouchID = -1;

    private static GameObject s_selectedObject;

    public static GameObject selectedObject
    {
        get { return s_selectedObject; }
        set { s_selectedObject = value; }
    }

    public static bool inputHasFocus
    {
        get { return s_selectedObject != null && s_selectedObject.activeInHierarchy && s_selectedObject.GetComponent<UIInput>() != null; }
    }

    public static Camera mainCamera
    {
        get
        {
            foreach (UICamera uiCamera in list)
            {
                if (uiCamera != null)
                {
                    return uiCamera.GetComponent<Camera>();
                }
            }
            return null;
        }
    }

    private void OnEnable()
    {
        if (!list.Contains(this))
        {
            list.Add(this);
        }
    }

    private void OnDisable()
    {
        list.Remove(this);
    }
}
