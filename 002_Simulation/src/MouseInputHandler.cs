/*
 * Polls Unity's mouse once per ProcessMouseInput call and raises two events. One carries button
 * clicks, holds and releases; the other carries a non-zero axis value. Editing handlers that
 * implement IMouseButtonListener or IAxisListener are subscribed through AddComponent and
 * unsubscribed through RemoveComponent. Each event starts with a static no-op handler, so the
 * events are never null and can be raised without checks even when nothing is subscribed.
 */
using System;
using Svelto.ES.Legacy;
using UnityEngine;

internal sealed class MouseInputHandler : IComponent, IInputHandler2
{
    public MouseInputHandler()
    {
        // The no-op delegates are created lazily once and shared by all instances; removing
        // listeners never removes them.
        if(_emptyMouseHandler == null)
            _emptyMouseHandler = new Action<MouseClickInfo>(IgnoreMouseInput);


        _onMouseInput = _emptyMouseHandler;

        if(_emptyAxisHandler == null)
            _emptyAxisHandler = new Action<float>(IgnoreAxisInput);


        _onAxisChanged = _emptyAxisHandler;
    }

    private event Action<MouseClickInfo> _onMouseInput;

    public void AddComponent(IEditingHandler comp)
    {
        if(comp is IMouseButtonListener)
            _onMouseInput += (comp as IMouseButtonListener).HandleMouseInput;



        if(comp is IAxisListener)
            _onAxisChanged += (comp as IAxisListener).OnAxisChanged;
    }

    private event Action<float> _onAxisChanged;

    public void RemoveComponent(IEditingHandler comp)
    {
        if(comp is IMouseButtonListener)
            _onMouseInput -= (comp as IMouseButtonListener).HandleMouseInput;

        if(comp is IAxisListener)
            _onAxisChanged -= (comp as IAxisListener).OnAxisChanged;
    }
	
	public void ProcessMouseInput()
	{
		// On the frame a button is pressed, both CLICK and DOWN fire, because GetMouseButton is
		// also true on that frame.
		if (Input.GetMouseButtonDown (0))
			_onMouseInput (new MouseClickInfo (MouseButton.LEFT, MouseButtonState.CLICK, Input.mousePosition));

		if (Input.GetMouseButton (0))
			_onMouseInput (new MouseClickInfo (MouseButton.LEFT, MouseButtonState.DOWN, Input.mousePosition));
		

		if (Input.GetMouseButtonDown (1))
			_onMouseInput (new MouseClickInfo (MouseButton.RIGHT, MouseButtonState.CLICK, Input.mousePosition));
		
		if (Input.GetMouseButton (1))
			_onMouseInput (new MouseClickInfo (MouseButton.RIGHT, MouseButtonState.DOWN, Input.mousePosition));
		
		// Only the right button reports UP; for left and middle, releases are not reported.
		if (Input.GetMouseButtonUp (1))
			_onMouseInput (new MouseClickInfo (MouseButton.RIGHT, MouseButtonState.UP, Input.mousePosition));

			
		if (Input.GetMouseButtonDown (2))
			_onMouseInput (new MouseClickInfo (MouseButton.MIDDLE, MouseButtonState.CLICK, Input.mousePosition));
		
		if (Input.GetMouseButton (2))
			_onMouseInput (new MouseClickInfo (MouseButton.MIDDLE, MouseButtonState.DOWN, Input.mousePosition));

        // The axis is read twice, and listeners are called only when the value is non-zero.
        if (Input.GetAxis(ObfuscatedStrings.GetString(1517071732)) != 0)
            _onAxisChanged(Input.GetAxis(ObfuscatedStrings.GetString(1517071732)));
	}

    static void IgnoreMouseInput(MouseClickInfo __)
	{
	}

    static void IgnoreAxisInput(float __)
	{
	}

    static Action<MouseClickInfo> _emptyMouseHandler;

    static Action<float> _emptyAxisHandler;
}
