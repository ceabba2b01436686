internal sealed class RatingPopupPresenter
{
}
