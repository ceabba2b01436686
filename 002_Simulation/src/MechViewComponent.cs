internal interface MechViewComponent
{
    UnityEngine.Component GetView();
}
