/*
 * Controls the ready-to-respawn view. A tier change shows the view again, and a respawn request
 * sends the respawn-point command and then hides the view.
 */
using System;
using Simulation;
using Svelto.IoC;

internal sealed class RespawnViewController
{
    ReadyToRespawnView _view;
    CommandBuilder _factory;
    TutorialEventHub _dispatcher;

    [Inject]
    internal CommandBuilder Factory
    {
        private get { return _factory; }
        set { _factory = value; }
    }

    [Inject]
    internal TutorialEventHub Dispatcher
    {
        private get { return _dispatcher; }
        set { _dispatcher = value; }
    }

    internal void ShowRespawnView(ReadyToRespawnView view)
    {
        _view = view;
        // Each call adds another listener, and each listener reactivates whatever view was passed
        // most recently.
        Dispatcher.AddTierChangedListener(new Action<int>(tier => _view.gameObject.SetActive(true)));
    }

    internal void RequestRespawn()
    {
        RequestRespawnPointCommand command = Factory.Build<RequestRespawnPointCommand>();
        command.Execute();
        _view.gameObject.SetActive(false);
    }
}
