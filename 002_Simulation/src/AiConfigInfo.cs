internal sealed class AiConfigInfo
{
	public int Cpu;
}
