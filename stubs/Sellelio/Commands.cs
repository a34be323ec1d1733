// Stand-in for the Sellelio.Unity.Net.Client command types (ICommand, ProtobufCommand, ProtobufTransform), written from the game's callers.
using System.IO;

namespace Sellelio.Unity.Net.Client
{
    /// <summary>Something received from the connection: a decoded message or a ConnectionEvent.</summary>
    public interface ICommand
    {
        string Name { get; }
    }

    /// <summary>A decoded protobuf message with the name of its command.</summary>
    public class ProtobufCommand : ICommand
    {
        public ProtobufCommand(string commandName, object message)
        {
            Name = commandName;
            Object = message;
        }

        public string Name { get; private set; }
        public object Object { get; private set; }

        public override string ToString() { return Name; }
    }

    /// <summary>Turns a received frame (command id, body) into a command; the game's CProtoBufferDecode implements it.</summary>
    public interface ProtobufTransform
    {
        ICommand Transform(int hashcodeCommand, Stream stream);
    }
}
