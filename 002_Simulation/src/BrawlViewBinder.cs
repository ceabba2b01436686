using UnityEngine;

internal sealed class BrawlViewBinder
{
    private BrawlButton _button;
    private BrawlView _view;

    public void Bind(BrawlButton button, BrawlView view)
    {
        _button = button;
        _view = view;
        _view.AddLoadedListener(OnLoaded);
    }

    private void OnLoaded()
    {
        if (_button == null)
        {
            return;
        }
        UITexture image = _button.GetComponentInChildren<UITexture>();
        if (image != null && _view.fallbackImage != null)
        {
            image.mainTexture = _view.fallbackImage;
        }
        UILabel label = _button.GetComponentInChildren<UILabel>();
        if (label != null && _view.GetName() != null)
        {
            label.text = Localization.Get(_view.GetName());
        }
    }
}
