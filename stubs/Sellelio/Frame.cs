// Stand-in wire framing for the Sellelio.Unity.Net.Client TCP library, shared by the client and a game-server stand-in: [4-byte big-endian body length][4-byte big-endian command id][protobuf body].
using System.Buffers.Binary;
using System.IO;

namespace Sellelio.Unity.Net.Client
{
    public static class Frame
    {
        public const int MaxBodyLength = 16 * 1024 * 1024;

        /// <summary>Writes one frame and flushes.</summary>
        public static void Write(Stream stream, int id, byte[] body)
        {
            body = body ?? new byte[0];
            byte[] buf = new byte[8 + body.Length];
            BinaryPrimitives.WriteInt32BigEndian(buf, body.Length);
            BinaryPrimitives.WriteInt32BigEndian(new System.Span<byte>(buf, 4, 4), id);
            System.Buffer.BlockCopy(body, 0, buf, 8, body.Length);
            stream.Write(buf, 0, buf.Length);
            stream.Flush();
        }

        /// <summary>Reads one frame; returns its body, or null when the stream ended cleanly before a frame.
        /// Throws EndOfStreamException if it ends inside a frame, InvalidDataException on a bad length.</summary>
        public static byte[] Read(Stream stream, out int id)
        {
            id = 0;
            byte[] head = new byte[8];
            int got = ReadFully(stream, head);
            if (got == 0) return null;
            if (got < head.Length) throw new EndOfStreamException("stream ended inside a frame header");
            int length = BinaryPrimitives.ReadInt32BigEndian(head);
            if (length < 0 || length > MaxBodyLength) throw new InvalidDataException("bad frame length " + length);
            id = BinaryPrimitives.ReadInt32BigEndian(new System.ReadOnlySpan<byte>(head, 4, 4));
            byte[] body = new byte[length];
            if (ReadFully(stream, body) < length) throw new EndOfStreamException("stream ended inside a frame body");
            return body;
        }

        static int ReadFully(Stream stream, byte[] buf)
        {
            int total = 0;
            while (total < buf.Length)
            {
                int n = stream.Read(buf, total, buf.Length - total);
                if (n <= 0) break;
                total += n;
            }
            return total;
        }
    }
}
