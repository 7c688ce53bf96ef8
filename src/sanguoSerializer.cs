using System;
using System.IO;
using ProtoBuf.Meta;

/// <summary>
/// The project's precompiled protobuf model for the sanguoprotocol messages. It serializes through
/// protobuf-net's runtime model, which builds each message's serializer from its [ProtoContract]
/// and [ProtoMember] attributes on first use; one model is shared by every instance, so NetSender
/// and NetReciever read back field for field what the other writes.
/// </summary>
public class sanguoSerializer
{
    public void Serialize(Stream dest, object obj)
    {
        RuntimeTypeModel.Default.Serialize(dest, obj);
    }

    /// <summary>
    /// Reads the rest of the stream as a message of the given type, merged into obj when it is
    /// not null. An empty stream gives a message with every field at its default.
    /// </summary>
    public object Deserialize(Stream source, object obj, Type type)
    {
        return RuntimeTypeModel.Default.Deserialize(source, obj, type);
    }

    /// <summary>
    /// Callers that want protobuf-net's own API cast the serializer to the model behind it.
    /// </summary>
    public static explicit operator TypeModel(sanguoSerializer kSerializer)
    {
        return RuntimeTypeModel.Default;
    }
}
