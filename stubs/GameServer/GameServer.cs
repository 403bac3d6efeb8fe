// A stand-in for the game's server, which is not part of this project: it plays a script of
// messages to one client and answers its pings. Not the real server; see README.md.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace InterMsg
{
	public static class GameServer {
		// GameServer PORT SCRIPT: listens on 127.0.0.1:PORT, takes one client, sends SCRIPT's lines in order.
		public static void Main(string[] args)
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
			listener.Start();
			using (Socket client = listener.AcceptSocket())
			{
				listener.Stop();
				Thread reader = new Thread(() => Read(client));
				reader.IsBackground = true;
				reader.Start();
				foreach (string raw in File.ReadAllLines(args[1]))
				{
					string line = raw.Trim();
					if (line.Length == 0 || line.StartsWith("#")) continue;
					if (line.StartsWith("wait "))
						Thread.Sleep(int.Parse(line.Substring(5)));
					else
						Send(client, Encode(line));
				}
				Thread.Sleep(2000);
				client.Shutdown(SocketShutdown.Both);
			}
		}

		// Prints "recv MSGID" for each frame of the client and answers each ping (15120) with 15121.
		private static void Read(Socket client)
		{
			try
			{
				using (NetworkStream stream = new NetworkStream(client))
				{
					byte[] head = new byte[4];
					while (true)
					{
						stream.ReadExactly(head);
						byte[] body = new byte[BinaryPrimitives.ReadInt32BigEndian(head)];
						stream.ReadExactly(body);
						int msgid = BinaryPrimitives.ReadInt16BigEndian(body);
						Console.WriteLine("recv " + msgid);
						if (msgid == 15120) Send(client, Encode("15121"));
					}
				}
			}
			catch (Exception e) when (e is IOException || e is ObjectDisposedException)
			{
			}
		}

		private static void Send(Socket client, byte[] frame)
		{
			lock (client)
			{
				client.Send(frame);
			}
		}

		// One frame from a line such as "12546|u:7|s:Bob|s:hello all": msg id, then fields typed h, i, u or s.
		public static byte[] Encode(string line)
		{
			string[] parts = line.Split('|');
			List<byte> body = new List<byte>();
			body.AddRange(BigEndian(2, int.Parse(parts[0])));
			for (int i = 1; i < parts.Length; i++)
			{
				string value = parts[i].Substring(2);
				switch (parts[i][0])
				{
				case 'h': body.AddRange(BigEndian(2, int.Parse(value))); break;
				case 'i': body.AddRange(BigEndian(4, int.Parse(value))); break;
				case 'u': body.AddRange(BigEndian(4, (long)uint.Parse(value))); break;
				case 's':
					byte[] text = Encoding.UTF8.GetBytes(value);
					body.AddRange(BigEndian(2, text.Length));
					body.AddRange(text);
					break;
				default: throw new FormatException("unknown field type in " + parts[i]);
				}
			}
			List<byte> frame = new List<byte>(BigEndian(4, body.Count));
			frame.AddRange(body);
			return frame.ToArray();
		}

		// The low SIZE bytes of value, big-endian.
		private static byte[] BigEndian(int size, long value)
		{
			byte[] bytes = new byte[size];
			for (int i = size - 1; i >= 0; i--, value >>= 8)
				bytes[i] = (byte)value;
			return bytes;
		}
	}
}
