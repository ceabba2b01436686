using Svelto.Command;

internal static class ConnectionDispatcherExtensions
{
    public static void AddCommand<T>(this ConnectionDispatcher dispatcher, T key, ICommand command)
    {
        dispatcher.Add(key, command);
    }

    public static void RegisterCommand<T>(this ConnectionDispatcher dispatcher, T key, ICommand command)
    {
        dispatcher.Add(key, command);
    }

    public static void DispatchWithArgs<T>(this ConnectionDispatcher dispatcher, T key, object[] args)
    {
        dispatcher.Dispatch(key, args);
    }
}
