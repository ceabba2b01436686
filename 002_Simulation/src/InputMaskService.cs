using System;

internal interface InputMaskService
{
    bool IsInputAllowed(InputMask.UserInputCategory category, int input);
    void EnableInput(InputMask.UserInputCategory category, int input);
    void DisableInput(InputMask.UserInputCategory category, int input);
    void SetGlobalMask(bool maskOn);

    bool IsAllowed(InputMask.UserInputCategory category, int input) { return IsInputAllowed(category, input); }
    bool Contains(InputMask.UserInputCategory category, UInt32 input) { return IsInputAllowed(category, (int)input); }
    bool __n7ec6719d39e0ba926021990d(InputMask.UserInputCategory category, int input) { return IsInputAllowed(category, input); }
    void __n1f7dde18e4867f1185825e11(InputMask.UserInputCategory category, int input) { EnableInput(category, input); }
    void __n423765d82fab77b313598059(InputMask.UserInputCategory category, int input) { DisableInput(category, input); }
    void __n14c444c1372a390c584c885f(bool maskOn) { SetGlobalMask(maskOn); }
}
