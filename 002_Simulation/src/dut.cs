internal interface dut
{
}
