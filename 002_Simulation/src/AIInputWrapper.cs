public class AIInputWrapper : MachineInputWrapper, IAIInputWrapper
{
}
