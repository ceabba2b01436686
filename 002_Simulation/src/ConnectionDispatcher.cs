using Svelto.Command;

internal interface ConnectionDispatcher
{
    void Add<T>(T key, ICommand command);

    void Remove<T>(T key, ICommand command);

    void Dispatch<T>(T key);

    void Dispatch<T>(T key, params object[] args);
}
