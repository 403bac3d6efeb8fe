using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using InterMsg;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace mobilemir.Tests
{
	// A real InterClient connected to a listener on 127.0.0.1 that plays the server's part.
	public class Session : IDisposable
	{
		public const string MainCharacter = "12291|s:Aldric|u:1001|i:120|i:88|i:4|i:3|i:5|i:1|i:0|u:4200|i:35|i:410|i:410|i:120|i:120|i:30|i:1|i:0|i:0|i:0|i:0|i:0|i:0|i:0|i:0|i:0|i:0";
		public const string MapEnter = "16128|s:m01|i:120|i:88|i:4|i:1|s:m01.map|s:比奇城|i:3|i:0|i:0";
		public const string Meet = "16129|u:2002|i:0|s:Bob|i:123|i:90|i:2|i:4|i:6|i:2|i:380|i:380|i:33";
		public InterClient mClient = new InterClient();
		public List<KeyValuePair<string, object>> mEvents = new List<KeyValuePair<string, object>>();
		public Socket mServer;
		/// <summary>
		/// Port 0 lets the system pick a free port, read back on the Connect line.
		/// </summary>
		private TcpListener mListener = new TcpListener(IPAddress.Loopback, 0);

		public Session()
		{
			mListener.Start();
			// OnEvent is static, so every live Session hears every client. Tests run one at a
			// time, and Dispose unsubscribes.
			InterClientEvent.OnEvent += OnEvent;
			mClient.Connect("127.0.0.1", ((IPEndPoint)mListener.LocalEndpoint).Port);
			// The started listener queues the client's connection until AcceptSocket takes it.
			mServer = mListener.AcceptSocket();
		}

		private void OnEvent(string name, object param)
		{
			mEvents.Add(new KeyValuePair<string, object>(name, param));
		}

		// Sends the lines, then calls Update until the event NAME has come, for at most 5 s; returns its param.
		public object Send(string name, params string[] lines)
		{
			// Cleared so that an event from an earlier call neither ends this wait nor counts in
			// Raised.
			mEvents.Clear();
			foreach (string line in lines) mServer.Send(GameServer.Encode(line));
			DateTime end = DateTime.Now.AddSeconds(5);
			while (true)
			{
				mClient.Update();
				foreach (KeyValuePair<string, object> e in mEvents)
					if (e.Key == name) return e.Value;
				// Fails after 5 s instead of hanging.
				Assert.True(DateTime.Now < end, "no event " + name);
				Thread.Sleep(5);
			}
		}

		public Dictionary<object, object> SendObj(string name, params string[] lines)
		{
			return (Dictionary<object, object>)Send(name, lines);
		}

		// Sends lines that raise no event, followed by a chat result to know they have been read.
		public void SendQuiet(params string[] lines)
		{
			// Messages are read in order, so once the chat result arrives the earlier lines have
			// been handled.
			Send("MAP_CHAT_RES", lines.Append("12545|i:0").ToArray());
		}

		public bool Raised(string name)
		{
			return mEvents.Any(e => e.Key == name);
		}

		// COUNT int fields of VALUE, as "|i:VALUE" each.
		public static string Ints(int count, int value)
		{
			// Ints(3, 7) gives "|i:7|i:7|i:7".
			return string.Concat(Enumerable.Repeat("|i:" + value, count));
		}

		public void Dispose()
		{
			InterClientEvent.OnEvent -= OnEvent;
			if (mClient.pingTimer != null) mClient.pingTimer.Dispose();
			mServer.Close();
			mListener.Stop();
		}
	}
}
