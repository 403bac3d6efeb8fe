/*
 * TCP client state and transport. Connect opens the socket and prepares a ping timer. Update
 * drains the socket, splits the byte stream into length-prefixed frames and hands each one to
 * ParseMsg through mMsg, then applies the delayed injury and death entries whose time has come.
 * Outgoing messages start with BuildBA's two-byte id and are sent through SendMsg with the same
 * framing. The public state fields are shared with the message handlers, which fill them before
 * raising events.
 */
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Timers;

/*
 *客户端: 连接, 收发消息, 心跳, 延迟消息
 *
 */

namespace InterMsg
{
	public partial class InterClient {
		public ByteArray mMsg;
		public List<InterChar> mCharList;
		public InterMainCharacter mMainCharacter;
		public InterMap mMap;
		public List<Dictionary<object,object>> mChatHistroy;
		public List<Dictionary<object,object>> mDelayMsg;
		public Dictionary<string, InterGuild> mGuildList;
		public Dictionary<int, InterSkillDef> mSkillDesp;
		public Dictionary<int, InterHuntLifeDef> mHuntLifeDesp;
		public InterGhost mVcoinShopNpc;
		public UInt32 mVcoinShopNpcID;
		public string mSessionID;
		public string mMainCharacterName;
		public UInt32 mTempSrcId;
		public int mCharListChinaLimit;
		public int mCharListChinaLimitTick;
		public int mMoveStep;
		public int mMoveStepRes;
		public int mLastCommand;
		public int mPingWatchDog;
		public UInt32 mPingTick;
		public DateTime startdt;
		public Timer pingTimer;

		private TcpClient mSocket;
		private List<byte> mRecv = new List<byte>();

		public InterClient()
		{
			mCharList = new List<InterChar>();
			mMainCharacter = new InterMainCharacter();
			mMap = new InterMap();
			mChatHistroy = new List<Dictionary<object, object>>();
			mDelayMsg = new List<Dictionary<object, object>>();
			mGuildList = new Dictionary<string, InterGuild>();
			mSkillDesp = new Dictionary<int, InterSkillDef>();
			mHuntLifeDesp = new Dictionary<int, InterHuntLifeDef>();
			mVcoinShopNpc = new InterGhost();
			startdt = DateTime.Now;
		}

		public void Connect(string host, int port)
		{
			mSocket = new TcpClient(host, port);
			pingTimer = new Timer(10000);
			// System.Timers.Timer raises Elapsed on a pool thread, which is why SendMsg locks the
			// socket.
			pingTimer.Elapsed += (sender, e) => {
				mPingWatchDog++;
				SendMsg(BuildBA(15120));
			};
		}

		//每帧调用: 处理收到的每条完整消息, 再发出到期的延迟消息; 服务器断开后返回 false
		public bool Update()
		{
			bool open = true;
			try
			{
				// Poll(0) returns at once. It is true when data is waiting or the peer has closed,
				// and a zero-byte Receive marks the close.
				while (open && mSocket.Client.Poll(0, SelectMode.SelectRead))
				{
					byte[] chunk = new byte[8192];
					int count = mSocket.Client.Receive(chunk);
					open = count > 0;
					mRecv.AddRange(new ArraySegment<byte>(chunk, 0, count));
				}
			}
			catch (SocketException)
			{
				open = false;
			}
			while (mRecv.Count >= 4)
			{
				// Each frame is a 4-byte big-endian body length followed by the body. With 10
				// bytes buffered that start 00 00 00 06, one 6-byte body is taken; a partial frame
				// stays in mRecv until a later call.
				int length = new ByteArray(mRecv.GetRange(0, 4).ToArray()).readInt();
				if (mRecv.Count < 4 + length) break;
				mMsg = new ByteArray(mRecv.GetRange(4, length).ToArray());
				mRecv.RemoveRange(0, 4 + length);
				ParseMsg();
			}
			// i only advances past entries that are not yet due, because RemoveAt shifts the next
			// entry into slot i.
			for (int i = 0; i < mDelayMsg.Count; )
			{
				Dictionary<object,object> obj = mDelayMsg[i];
				// tttime is measured in getcurtime's milliseconds since this client was
				// constructed.
				if ((int)obj["tttime"] > getcurtime())
				{
					i++;
					continue;
				}
				mDelayMsg.RemoveAt(i);
				bool injury = (int)obj["msgid"] == 16132;
				lock (mMap.mGhosts)
				{
					if (mMap.mGhosts.ContainsKey(obj["srcid"].ToString()))
					{
						if (injury)
							mMap.mGhosts[obj["srcid"].ToString()].mHp = (int)obj["newhp"];
						else
							mMap.mGhosts[obj["srcid"].ToString()].mDead = 1;
					}
				}
				if (injury)
					InterClientEvent.Call_NOTIFY_INJURY(obj);
				else
					InterClientEvent.Call_NOTIFY_DIE(obj);
			}
			// The socket is closed only after the buffered frames and due entries have been
			// handled.
			if (!open)
			{
				pingTimer.Stop();
				mSocket.Close();
			}
			return open;
		}

		public ByteArray BuildBA(int msgid)
		{
			ByteArray msg = new ByteArray();
			msg.writeShort(msgid);
			return msg;
		}

		public void SendMsg(ByteArray msg)
		{
			byte[] body = msg.toArray();
			byte[] frame = new byte[4 + body.Length];
			// Uses the same length prefix that Update expects on receive.
			BinaryPrimitives.WriteInt32BigEndian(frame, body.Length);
			body.CopyTo(frame, 4);
			lock (mSocket)
			{
				mSocket.GetStream().Write(frame);
			}
		}

		public string readString(ByteArray msg)
		{
			return msg.readUTFBytes(msg.readShort());
		}

		public int getcurtime()
		{
			// Milliseconds since construction, truncated to int; the delayed-message times are
			// compared against this value.
			return (int)(DateTime.Now - startdt).TotalMilliseconds;
		}
	}
}
