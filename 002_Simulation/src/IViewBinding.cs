internal interface IViewBinding
{
}
