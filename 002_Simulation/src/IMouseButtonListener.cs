internal interface IMouseButtonListener
{
    void __ncaa832f736f5c5d2c14f4754(MouseClickInfo info);
}
