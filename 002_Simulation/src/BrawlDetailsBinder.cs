using UnityEngine;

internal sealed class BrawlDetailsBinder
{
    private BrawlDetailsView _detailsView;
    private BrawlView _view;

    public void SetDescriptionItem(BrawlDetailsView detailsView, BrawlView view)
    {
        _detailsView = detailsView;
        _view = view;
        _view.AddLoadedListener(OnLoaded);
    }

    private void OnLoaded()
    {
        if (_detailsView == null)
        {
            return;
        }
        UITexture image = _detailsView.GetComponentInChildren<UITexture>(true);
        if (image != null && _view.fallbackImage != null)
        {
            image.mainTexture = _view.fallbackImage;
        }
        UILabel[] labels = _detailsView.GetComponentsInChildren<UILabel>(true);
        if (labels.Length > 0 && _view.GetName() != null)
        {
            labels[0].text = Localization.Get(_view.GetName());
        }
        if (labels.Length > 1 && _view.GetDescription() != null)
        {
            labels[1].text = Localization.Get(_view.GetDescription());
        }
    }
}
