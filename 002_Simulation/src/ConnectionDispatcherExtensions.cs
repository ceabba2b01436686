using Svelto.Command;

internal static class ConnectionDispatcherExtensions
{
    public static void AddCommand<T>(this ConnectionDispatcher dispatcher, T key, ICommand command)
    {
        dispatcher.Add(key, command);
    }

    public static void __n2e5de29067ba356603b566a4<T>(this ConnectionDispatcher dispatcher, T key, ICommand command)
    {
        dispatcher.Add(key, command);
    }

    public static void __nb89526f6e7482c1e69c67613<T>(this ConnectionDispatcher dispatcher, T key, object[] args)
    {
        dispatcher.Dispatch(key, args);
    }
}
