/*
 * Spawns a remote player's machine from the PlayerSpawnMessage given to Inject. It forwards every
 * message field to the inherited SpawnRemoteMachine with the final flag false, so Inject must come
 * before Execute.
 */
using Svelto.Command;
using Svelto.Command.Dispatcher;

    sealed class RegisterExistingMachineCommand : RemoteMachineSpawner, IInjectableCommand
    {
        public ICommand Inject(object data)
        {
            m_message = data as PlayerSpawnMessage;
            return this;
        }

        public void Execute()
        {
            SpawnRemoteMachine(m_message.playerIndex, m_message.teamId, m_message.playerScores, m_message.position, m_message.rotation, m_message.playerName, m_message.ownerId, false);
        }

        PlayerSpawnMessage m_message;
    }
