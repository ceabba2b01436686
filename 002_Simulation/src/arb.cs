internal interface arb
{
}
