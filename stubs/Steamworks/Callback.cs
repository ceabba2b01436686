// Stand-in for Steamworks' Callback<T>.
using System.Collections.Generic;

namespace Steamworks
{
    public sealed class Callback<T>
    {
        public delegate void DispatchDelegate(T param);

        private static readonly List<Callback<T>> s_registered = new List<Callback<T>>();

        private readonly DispatchDelegate _handler;

        private Callback(DispatchDelegate handler)
        {
            _handler = handler;
        }

        public bool IsRegistered
        {
            get { return s_registered.Contains(this); }
        }

        public static Callback<T> Create(DispatchDelegate func)
        {
            Callback<T> callback = new Callback<T>(func);
            s_registered.Add(callback);
            return callback;
        }

        public void Unregister()
        {
            s_registered.Remove(this);
        }

        public void Dispose()
        {
            Unregister();
        }

        internal static void Dispatch(T param)
        {
            foreach (Callback<T> callback in s_registered.ToArray())
            {
                if (callback._handler != null)
                {
                    callback._handler(param);
                }
            }
        }
    }
}
