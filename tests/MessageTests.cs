/*
 * Checks that the generated game messages survive serialization: a ContinuousRequest is packed as
 * bytes into a Message envelope and parsed back. The parse uses the parser found in the file
 * descriptor, and then the inner request is unpacked again. The descriptor's list of message types
 * is also pinned.
 */
using System.Linq;
using ADS;
using Google.Protobuf;
using Google.Protobuf.Reflection;
using Xunit;

public class MessageTests
{
    [Fact]
    public void AContinuousMessageRoundTripsThroughTheGameDescriptor()
    {
        var request = new ContinuousRequest
        {
            Data = new ContinuousData
            {
                Headset = new Transform { Position = new Vector3 { X = 1, Y = 2, Z = 3 }, Rotation = new Quaternion { W = 1 } },
                LeftJoystick = new Vector2 { X = 0.5f }
            }
        };
        var message = new Message { SenderId = 7, Type = Type.Continuous, Data = request.ToByteString() };

        // Looks the type up by name, so the descriptor's parser is exercised rather than
        // Message.Parser.
        MessageDescriptor descriptor = GameReflection.Descriptor.FindTypeByName<MessageDescriptor>("Message");
        var parsed = (Message)descriptor.Parser.ParseFrom(message.ToByteArray());
        Assert.Equal(message, parsed);
        Assert.Equal(request, ContinuousRequest.Parser.ParseFrom(parsed.Data));
        // Lists message types in the descriptor's declared order, so adding, removing or
        // reordering a message fails here.
        Assert.Equal(
            new[] { "Message", "SynRequest", "SynResponse", "ContinuousRequest", "RpcRequest", "WorldResponse", "PresenceResponse",
                    "StatisticsResponse", "Vector2", "Vector3", "Quaternion", "Transform", "ContinuousData" },
            GameReflection.Descriptor.MessageTypes.Select(type => type.Name));
    }
}
