// Stand-in for the maker's inter-process messenger (namespace Milaria.Processes): the loopback
// channel (Milaria.Ipc.Messenger) under the name the program gives; the first process is its server.
using System;

namespace Milaria.Processes
{
    public interface IMessenger<T> : Milaria.Ipc.IMessenger<T> { }

    public class Messenger<T> : IMessenger<T>
    {
        public Messenger(string name) { _core = new Milaria.Ipc.Messenger<T>(name); }

        public bool IsServer => _core.IsServer;

        public void Publish(T value) => _core.Publish(value);

        public IDisposable Subscribe(Action<T> callback) => _core.Subscribe(callback);

        private readonly Milaria.Ipc.Messenger<T> _core;
    }
}
