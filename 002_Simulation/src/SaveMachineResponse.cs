internal sealed class SaveMachineResponse
{
	public readonly int _errorCode;

	public SaveMachineResponse(int errorCode)
	{
		_errorCode = errorCode;
	}
}
