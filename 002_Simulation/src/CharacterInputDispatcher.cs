using System;
using InputMask;
using Svelto.ES.Legacy;
using Svelto.IoC;

internal sealed class CharacterInputDispatcher : IComponent, IInputHandler2
{
	private static readonly CharacterInputAxis[] Axes = (CharacterInputAxis[])Enum.GetValues(typeof(CharacterInputAxis));

	private readonly CharacterInputArgs inputState = new CharacterInputArgs();

	private event Action<CharacterInputArgs> onCharacterInput = delegate { };

	[Inject]
	internal InputMaskService UserInputMask { private get; set; }

	public void AddComponent(IEditingHandler handler)
	{
		if (handler is ICharacterInputListener)
		{
			this.onCharacterInput += (handler as ICharacterInputListener).HandleCharacterInput;
		}
	}

	public void RemoveComponent(IEditingHandler handler)
	{
		if (handler is ICharacterInputListener)
		{
			this.onCharacterInput -= (handler as ICharacterInputListener).HandleCharacterInput;
		}
	}

	public void ProcessMouseInput()
	{
		for (int i = 0; i < Axes.Length; i++)
		{
			this.inputState.SetAxis(Axes[i], InputSystem.GetInstance().GetAxis(Axes[i].ToString()));
		}
		if (!this.UserInputMask.IsInputAllowed(UserInputCategory.SimulationInputAxis, (int)SimulationInputAction.FireInSimulation))
		{
			this.inputState.SetAxis(CharacterInputAxis.FIRE_1, 0f);
			this.inputState.SetAxis(CharacterInputAxis.FIRE_2, 0f);
		}
		this.onCharacterInput(this.inputState);
	}
}
