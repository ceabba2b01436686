internal interface InputMaskService
{
    bool IsInputAllowed(InputMask.UserInputCategory category, int input);
    void EnableInput(InputMask.UserInputCategory category, int input);
    void DisableInput(InputMask.UserInputCategory category, int input);
    void SetGlobalMask(bool maskOn);
}
