/*
 * Big-endian reader and writer over a MemoryStream with one shared position. The client wraps each
 * received frame body in one and reads its fields strictly in wire order, and it builds each
 * outgoing message in a fresh one. A read that asks for more bytes than remain throws
 * EndOfStreamException from ReadExactly.
 */
using System;
using System.Buffers.Binary;
using System.IO;
using System.Text;

/*
 *字节缓冲: 大端序, 带读取位置, 仿照 Flash 的 ByteArray
 *
 */

namespace InterMsg
{
	public class ByteArray {
		private MemoryStream mStream;

		public ByteArray()
		{
			mStream = new MemoryStream();
		}

		public ByteArray(byte[] data)
		{
			mStream = new MemoryStream(data);
		}

		private byte[] readBytes(int length)
		{
			byte[] bytes = new byte[length];
			mStream.ReadExactly(bytes);
			return bytes;
		}

		public int readShort()
		{
			// Sign-extends, so the bytes FF FE give -2; a length prefix above 32767 therefore
			// comes back negative.
			return BinaryPrimitives.ReadInt16BigEndian(readBytes(2));
		}

		public int readInt()
		{
			return BinaryPrimitives.ReadInt32BigEndian(readBytes(4));
		}

		public UInt32 readUnsignedInt()
		{
			return BinaryPrimitives.ReadUInt32BigEndian(readBytes(4));
		}

		public string readUTFBytes(int length)
		{
			return Encoding.UTF8.GetString(readBytes(length));
		}

		public void writeShort(int value)
		{
			byte[] bytes = new byte[2];
			// The cast keeps only the low 16 bits, so 65537 is written as 00 01.
			BinaryPrimitives.WriteInt16BigEndian(bytes, (short)value);
			mStream.Write(bytes);
		}

		public byte[] toArray()
		{
			// Copies every byte written so far, whatever the current position is.
			return mStream.ToArray();
		}
	}
}
