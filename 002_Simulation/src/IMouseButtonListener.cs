internal interface IMouseButtonListener
{
    void HandleMouseInput(MouseClickInfo info);
}
