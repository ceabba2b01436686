internal interface HitReceiverComponent
{
}
