/*
 * Decodes one server message already loaded in mMsg and routes it by its leading short id: each
 * case reads its payload fields from mMsg in the exact order the server wrote them, updates the
 * client's shared state, and then usually raises the matching InterClientEvent notification. The
 * shared state includes the main character, the current map with its ghost dictionary, the guild
 * list, the chat history and the delayed-message queue. Many ids are handed straight to netXxx
 * handlers that receive the same reader and continue from the position after the id. Handling a
 * login result can also send a message back. After any case, matched or not, the id is recorded as
 * the last command.
 */
using System;
using System.Collections.Generic;

/*
 *收到服务器消息时的消息分发
 *
 */

namespace InterMsg
{
	public partial class InterClient {
		/// <summary>
		/// Called once per received message, with mMsg positioned at the message id. Every read
		/// advances mMsg, so a case that skips or reorders a read shifts every later field of that
		/// message. There is no default branch, so an unknown id consumes only its id and is still
		/// stored in mLastCommand.
		/// </summary>
		private void ParseMsg()
		{
			// The id is read as a short before anything else; all payload reads in the cases below
			// continue from here.
			int msgid = mMsg.readShort();
			switch( msgid)
			{
			case 15121:
				// Zeroes the counter that the 12353 branch increments when the ping cycle starts,
				// so after this it again counts from a clean state.
				mPingWatchDog = 0;
				break;
			case 12289:
				{
					int result = mMsg.readInt();
					// Only the integer result is read and forwarded; this case keeps no state.
					InterClientEvent.Call_AUTHENTICATED(result);
				}
				break;
			case 12353:
				{
					int result = mMsg.readInt();
					// Only a result of exactly 100 starts the ping cycle; any other result still
					// reaches Call_ENTER_GAME below, but without a start time, ping tick or timer.
					if (result == 100)
					{
                        startdt = DateTime.Now;
                        // The tick comes from getcurtime and is cast to UInt32, while startdt
                        // keeps the wall-clock DateTime; both are recorded before the outgoing
                        // message is sent.
                        mPingTick = (UInt32)this.getcurtime();
						mPingWatchDog++;
						
						// Builds and sends a message with id 15120 right away, before the
						// enter-game event, and only afterwards starts pingTimer if one exists.
						ByteArray aMsg = BuildBA(15120);
						SendMsg(aMsg);
						if (pingTimer != null) pingTimer.Start();
					}
					InterClientEvent.Call_ENTER_GAME(result);
				}
				break;

			case 12305:
				{
					// A limit value and the moment it arrived are stored together, so later code
					// can tell how old the limit is.
					mCharListChinaLimit = mMsg.readInt();
					mCharListChinaLimitTick = getcurtime();
					int charCount = mMsg.readInt();
					// The character list is emptied before it is refilled, so the list always
					// mirrors the latest message. A count of 0 leaves it empty; the event still
					// fires with 0.
					mCharList.RemoveRange(0, mCharList.Count);
					for (int i = 0; i < charCount; i++)
					{
						InterChar aChar = new InterChar();
						// Per-character wire order is level, job, gender, online flag, then the
						// name string. InterChar fields must be read in this order.
						aChar.mLevel = mMsg.readInt();
						aChar.mJob = mMsg.readInt();
						aChar.mGender = mMsg.readInt();
						aChar.mOnline = mMsg.readInt();
						aChar.mName = readString(mMsg);
						mCharList.Add(aChar);
					}
					InterClientEvent.Call_LIST_CHARACTER(charCount);
				}
				break;
			case 12321:
				{
					int result = mMsg.readInt();
					
					string resname = readString(mMsg);
					// Unlike most cases, this payload dictionary uses string keys, so handlers
					// must look up "result" and "resname" as strings.
					Dictionary<string,object> obj = new Dictionary<string, object>();
					obj.Add("result",result);
					obj.Add("resname",resname);
					InterClientEvent.Call_CREATE_CHARACTER(obj);
				}
				break;
				
			case 12337:
				{
					int result = mMsg.readInt();
					InterClientEvent.Call_DELETE_CHARACTER(result);
				}
				break;
				
			case 12291:
				// Loads the main character. The fields are read strictly in wire order, and the id
				// is also copied into mTempSrcId.
				mMainCharacter.mName = readString(mMsg);
				mMainCharacter.mID = mMsg.readUnsignedInt();
				mTempSrcId = mMainCharacter.mID;
				mMainCharacter.mX = mMsg.readInt();
				mMainCharacter.mY = mMsg.readInt();
				mMainCharacter.mDir = mMsg.readInt();
				mMainCharacter.mCloth = mMsg.readInt();
				mMainCharacter.mWeapon = mMsg.readInt();
				mMainCharacter.mHair = mMsg.readInt();
				mMainCharacter.mWing = mMsg.readInt();
				mMainCharacter.mExperience = mMsg.readUnsignedInt();
				mMainCharacter.mLevel = mMsg.readInt();
				mMainCharacter.mHp = mMsg.readInt();
				mMainCharacter.mMaxHp = mMsg.readInt();
				mMainCharacter.mMp = mMsg.readInt();
				mMainCharacter.mMaxMp = mMsg.readInt();
				mMainCharacter.mBurden = mMsg.readInt();
				mMainCharacter.mJob = mMsg.readInt();
				mMainCharacter.mGender = mMsg.readInt();
				mMainCharacter.mTeXiao = mMsg.readInt();
				mMainCharacter.mEquipEffect = mMsg.readInt();
				mMainCharacter.mVcoinAccu = mMsg.readInt();
				mMainCharacter.mVip = mMsg.readInt();
				mMainCharacter.mVipDraw=mMsg.readInt();
				mMainCharacter.timelevel=mMsg.readInt();
				mMainCharacter.yuanshenlevel=mMsg.readInt();
				mMainCharacter.mRemainTimeTipEquipt=mMsg.readInt();
				// The ghost gender and job start as copies of the real ones, and the character is
				// typed as OTHER_PLAYER, the same type used for any player ghost.
				mMainCharacter.mGhostGender = mMainCharacter.mGender;
				mMainCharacter.mGhostJob = mMainCharacter.mJob;
				mMainCharacter.mType = (int)GhostType.OTHER_PLAYER;
				
				mMainCharacterName = mMainCharacter.mName;
				// The load time follows the mRemainTimeTipEquipt field on the wire even though it
				// is assigned after the name copy; moving this read would misalign it.
				mMainCharacter.mLoadtime = mMsg.readInt();
                lock (mMap.mGhosts)
                {
                    // The main character is inserted into the ghost dictionary only if its id key
                    // is absent, so an entry already stored under that id is kept and is not
                    // replaced by mMainCharacter. Ghost keys are the decimal string of the UInt32
                    // id, e.g. id 1234 gives key "1234".
                    if (!mMap.mGhosts.ContainsKey( mMainCharacter.mID.ToString()))
                    {
                        mMap.mGhosts[mMainCharacter.mID.ToString()] = mMainCharacter;
                    }
                }
				
				InterClientEvent.Call_CHARACTER_LOAD(mMainCharacter);
				break;

			case 16167:
				mSessionID = readString(mMsg);
				InterClientEvent.Call_YOUKE_SESSIONID(null);
				break;

			case 16128:
				{
					// Entering a map discards every queued delayed hp/death entry from the
					// previous map before any new state is read.
					mDelayMsg.RemoveRange(0, mDelayMsg.Count);
					mMap.mMap_ID = readString(mMsg);
					mMainCharacter.mX = mMsg.readInt();
					mMainCharacter.mY = mMsg.readInt();
					mMainCharacter.mDir = mMsg.readInt();
					mMap.mMiniMapID = mMsg.readInt();
					mMap.mMapFile = readString(mMsg);
					mMap.mName = readString(mMsg);
					int mapFlags = mMsg.readInt();
					mMap.mMaskType = mMsg.readInt();
					mMap.mWeather = mMsg.readInt();
					// Bits of the flags word select behaviour: bit 0 sets mRunMonster and bit 1
					// sets mRunPlayer. For example, flags 3 sets both, flags 2 sets only
					// mRunPlayer, and flags 0 sets neither.
					mMap.mRunMonster = (mapFlags & 1) != 0;
					mMap.mRunPlayer = (mapFlags & 2) != 0;
					// Fresh connection, safe-area, mini-NPC and mini-ghost collections are created
					// for each entered map, so the 16168, 16169 and 16228 messages that follow
					// append to empty lists rather than to the previous map's data.
					mMap.mConn = new List<object>();
					mMap.mSafeArea = new List<InterMapSafeArea>();
					mMap.mMiniNpc = new List<InterMapMiniNpc>();
					mMap.mMiniGhosts = new Dictionary<object, InterGhost>();
					InterClientEvent.Call_MAP_ENTER(mMap);
				}
				break;

			case 16129:
				netNotifyMapMeet(mMsg);
				break;

			case 16130:
				// The current map id is kept as mLastMap_ID before it is cleared. After this,
				// 16168, 16169 and 16228 messages no longer match the current map.
				mMap.mLastMap_ID = mMap.mMap_ID;
				mMap.mMap_ID = "";
				mMainCharacter.mX = 0;
				mMainCharacter.mY = 0;
				InterClientEvent.Call_MAP_LEAVE(null);
				break;

			case 16131:
				{
					UInt32 byeid = mMsg.readUnsignedInt();
					// The bye event is raised before the ghost is removed, so handlers can still
					// look the ghost up by its id while they run.
					InterClientEvent.Call_MAP_BYE(byeid);
					lock (mMap.mGhosts)
					{
						// An id that is not in the dictionary is ignored; no error occurs.
						if (mMap.mGhosts.ContainsKey(byeid.ToString()))
						{
							mMap.mGhosts.Remove(byeid.ToString());
						}
					}
				}
				break;
				
			case 12546:
				{
					Dictionary<object,object> obj = new Dictionary<object, object>();
					// Map chat payload order is srcid, name, message. The type tag is added
					// locally from PromptString and does not come from the wire.
					obj.Add("srcid", mMsg.readUnsignedInt());
					obj.Add("name", readString(mMsg));
					obj.Add("msg",readString(mMsg));
					obj.Add("type",PromptString.cChatMap);
					// The entry is appended and the event raised before trimming, so handlers may
					// briefly see 1001 entries. The trim then removes only the oldest entry, which
					// keeps the history at 1000. For example, a count of 1001 drops index 0 and
					// returns to 1000.
					mChatHistroy.Add(obj);
					InterClientEvent.Call_MAP_CHAT(obj);
					if(mChatHistroy.Count > 1000)
					{
						mChatHistroy.RemoveRange(0,1);
					}
				}
				break;
			case 16208:
				{
					Dictionary<object,object> obj = new Dictionary<object, object>();
					// World chat puts vipflag before the name and has an extra trailing check
					// integer; its read order differs from map chat.
					obj.Add("srcid", mMsg.readUnsignedInt());
					obj.Add("vipflag",mMsg.readInt());
					obj.Add("name", readString(mMsg));
					obj.Add("msg",readString(mMsg));
					obj.Add("type",PromptString.cChatWorld);
					obj.Add("check",mMsg.readInt());
					mChatHistroy.Add(obj);
					InterClientEvent.Call_WORLD_CHAT(obj);
					if(mChatHistroy.Count > 1000)
					{
						mChatHistroy.RemoveRange(0,1);
					}
				}
				break;
			case 12626:
				{
					Dictionary<object,object> obj = new Dictionary<object, object>();
					// Horn chat shares world chat's layout up to the message text, but has no
					// trailing check field.
					obj.Add("srcid", mMsg.readUnsignedInt());
					obj.Add("vipflag",mMsg.readInt());
					obj.Add("name", readString(mMsg));
					obj.Add("msg",readString(mMsg));
					obj.Add("type",PromptString.cChatHorn);
					mChatHistroy.Add(obj);
					InterClientEvent.Call_HORN_CHAT(obj);
					if(mChatHistroy.Count > 1000)
					{
						mChatHistroy.RemoveRange(0,1);
					}
				}
				break;
			case 12562:
				{
					Dictionary<object,object> obj = new Dictionary<object, object>();
					// Private chat reads the name before the vipflag, the reverse of world and
					// horn chat.
					obj.Add("srcid", mMsg.readUnsignedInt());
					obj.Add("name", readString(mMsg));
					obj.Add("vipflag",mMsg.readInt());
					obj.Add("msg",readString(mMsg));
					obj.Add("type",PromptString.cChatPrivate);
					mChatHistroy.Add(obj);
					InterClientEvent.Call_PRIVATE_CHAT(obj);
					if(mChatHistroy.Count > 1000)
					{
						mChatHistroy.RemoveRange(0,1);
					}
				}
				break;
			case 12578:
				{
					Dictionary<object,object> obj = new Dictionary<object, object>();
					// Guild chat has no srcid on the wire; it starts directly with the name.
					obj.Add("name", readString(mMsg));
					obj.Add("vipflag",mMsg.readInt());
					obj.Add("msg",readString(mMsg));
					obj.Add("type",PromptString.cChatGuild);
					mChatHistroy.Add(obj);
					InterClientEvent.Call_GUILD_CHAT(obj);
					if(mChatHistroy.Count > 1000)
					{
						mChatHistroy.RemoveRange(0,1);
					}
				}
				break;

			case 12545:
				netResMapChat(mMsg);
				break;

			case 12561:
				netResPrivateChat(mMsg);
				break;

			case 12593:
				netResGroupChat(mMsg);
				break;

			case 12577:
				netResGuildChat(mMsg);
				break;

			case 12641:
				netResWorldChat(mMsg);
				break;

			case 12625:
				netResHornChat(mMsg);
				break;

			case 12609:
				netResNormalChat(mMsg);
				break;

			case 12834:
				{
					Dictionary<object,object> obj = new Dictionary<object, object>();
					obj.Add("srcid", mMsg.readUnsignedInt());
					obj.Add("dir",mMsg.readInt());
					
					lock (mMap.mGhosts)
					{
						// The boxed UInt32 srcid is converted with ToString to build the same
						// decimal key used when the ghost was stored. Unknown ids only skip the
						// direction update; the turn event is raised regardless.
						if (mMap.mGhosts.ContainsKey(obj["srcid"].ToString()))
							mMap.mGhosts[obj["srcid"].ToString()].mDir = (int)obj["dir"];
					}
					
					InterClientEvent.Call_INTER_TURN(obj);
				}
				break;
				
			case 12802:
				{
					Dictionary<object,object> obj = new Dictionary<object, object>();
					// This layout interleaves its fields as newx, dir, srcid, newy and a result
					// code. The read order must stay exactly as written.
					obj.Add("newx",mMsg.readInt());
					obj.Add("dir",mMsg.readInt());
					obj.Add("srcid", mMsg.readUnsignedInt());
					obj.Add("newy",mMsg.readInt());
					int msgRes = mMsg.readInt();
					
					lock (mMap.mGhosts)
					{
						if (mMap.mGhosts.ContainsKey(obj["srcid"].ToString()))
						{
							mMap.mGhosts[obj["srcid"].ToString()].mDir = (int)obj["dir"];
							mMap.mGhosts[obj["srcid"].ToString()].mX = (int)obj["newx"];
							mMap.mGhosts[obj["srcid"].ToString()].mY = (int)obj["newy"];
						}
					}
					
					// The trailing code chooses the event: 0 raises a slow walk and 1 a normal
					// walk. Any other value updates the ghost's position silently.
					switch (msgRes)
					{
					case 0:
						InterClientEvent.Call_INTER_SLOW_WALK(obj);
						break;
					case 1:
						InterClientEvent.Call_INTER_WALK(obj);
						break;
					default:
						break;
					}
				}
				break;

			case 16149:
				{
					Dictionary<object,object> obj = new Dictionary<object, object>();
					// Forced-move payload order is srcid, newx, newy, dir. The ghost is updated
					// before the event, so handlers see the new coordinates.
					obj.Add("srcid", mMsg.readUnsignedInt());
					obj.Add("newx",mMsg.readInt());
					obj.Add("newy",mMsg.readInt());
					obj.Add("dir",mMsg.readInt());
					
					lock (mMap.mGhosts)
					{
						if (mMap.mGhosts.ContainsKey(obj["srcid"].ToString()))
						{
							mMap.mGhosts[obj["srcid"].ToString()].mDir = (int)obj["dir"];
							mMap.mGhosts[obj["srcid"].ToString()].mX = (int)obj["newx"];
							mMap.mGhosts[obj["srcid"].ToString()].mY = (int)obj["newy"];
						}
					}
					
					InterClientEvent.Call_FORCE_MOVE(obj);
				}
				break;

			case 12801:
				{
					// A step counter that is zero or positive is remembered in mMoveStepRes. A
					// negative value leaves the previously remembered step unchanged and is only
					// used to pick the event.
					int moveStepRes = mMsg.readInt();
					if (moveStepRes >= 0)
						mMoveStepRes = moveStepRes;
					Dictionary<object,object> obj = new Dictionary<object, object>();
					// The main character's direction and position are overwritten before the step
					// check, so the position is updated even when no event is raised.
					obj.Add("dir",mMsg.readInt());
					obj.Add("newy",mMsg.readInt());
					obj.Add("newx",mMsg.readInt());
					mMainCharacter.mDir = (int)obj["dir"];
					mMainCharacter.mX = (int)obj["newx"];
					mMainCharacter.mY = (int)obj["newy"];
					// An event fires only when the client's own step counter equals the remembered
					// server step. For example, with mMoveStep 5 and a reply of 5, mMoveStepRes
					// becomes 5 and WALK_RES fires carrying moveStep 5. A reply of -1 with
					// mMoveStepRes still 5 fires INTER_WALK with the main character's id. If
					// mMoveStep is 6, nothing fires.
					if (mMoveStep == mMoveStepRes)
					{
						
						if(moveStepRes<0)
						{
							obj.Add ("srcid", mMainCharacter.mID);
							InterClientEvent.Call_INTER_WALK(obj);
						}
						else
						{
							obj.Add ("moveStep", moveStepRes);
							InterClientEvent.Call_WALK_RES(obj);
						}
					}
				}
				break;
				
			case 12817:
				{
					Dictionary<object,object> obj = new Dictionary<object, object>();
					// Own-run reply: newx is read before the step value, unlike the walk reply.
					// The step handling is the same, storing the step only when it is zero or
					// positive.
					obj.Add("newx",mMsg.readInt());
					int moveStepRes = mMsg.readInt();
					if (moveStepRes >= 0)
						mMoveStepRes = moveStepRes;
					obj.Add("dir",mMsg.readInt());
					obj.Add("newy",mMsg.readInt());
					mMainCharacter.mDir = (int)obj["dir"];
					mMainCharacter.mX = (int)obj["newx"];
					mMainCharacter.mY = (int)obj["newy"];
					obj.Add("moveStep",moveStepRes);
					// Unlike the walk reply, this always raises an event: RUN with the main
					// character's id when the steps match and the code is negative, otherwise
					// RUN_RES. The moveStep value is always included.
					if (mMoveStep == mMoveStepRes && moveStepRes<0)
					{
						obj.Add ("srcid", mMainCharacter.mID);
						InterClientEvent.Call_RUN(obj);
					}
					else
					{
						InterClientEvent.Call_RUN_RES(obj);
					}
				}
				break;
				
			case 12818:
				{
					Dictionary<object,object> obj = new Dictionary<object, object>();
					// Another player's run: srcid sits between newx and newy on the wire. Only a
					// ghost already present is moved.
					obj.Add("newx",mMsg.readInt());
					obj.Add("srcid", mMsg.readUnsignedInt());
					obj.Add("newy",mMsg.readInt());
					obj.Add("dir",mMsg.readInt());
					
					lock (mMap.mGhosts)
					{
						if (mMap.mGhosts.ContainsKey(obj["srcid"].ToString()))
						{
							mMap.mGhosts[obj["srcid"].ToString()].mDir = (int)obj["dir"];
							mMap.mGhosts[obj["srcid"].ToString()].mX = (int)obj["newx"];
							mMap.mGhosts[obj["srcid"].ToString()].mY = (int)obj["newy"];
						}
					}
					
					InterClientEvent.Call_RUN(obj);
				}
				break;

			case 13313:
				{
					Dictionary<object,object> obj = new Dictionary<object, object>();
					obj.Add("srcid", mMsg.readUnsignedInt());
					obj.Add("flags",mMsg.readInt());
					obj.Add("param",mMsg.readInt());
					obj.Add("title",readString(mMsg));
					obj.Add("msg",readString(mMsg));
					InterClientEvent.Call_NPC_TALK(obj);
				}
				break;

			case 13314:
				{
					Dictionary<object,object> obj = new Dictionary<object, object>();
					obj.Add("srcid", mMsg.readUnsignedInt());
					obj.Add("windowid",mMsg.readInt());
					obj.Add("talkid",mMsg.readInt());
					obj.Add("msg",readString(mMsg));
					InterClientEvent.Call_NPC_TALKWINDOW(obj);
				}
				break;

			case 12850:
				{
					Dictionary<object,object> obj = new Dictionary<object, object>();
					obj.Add("srcid", mMsg.readUnsignedInt());
					obj.Add("param",mMsg.readInt());
					InterClientEvent.Call_ATTACK(obj);
				}
				break;

			case 12882:
				{
					Dictionary<object,object> obj = new Dictionary<object, object>();
					obj.Add("srcid", mMsg.readUnsignedInt());
					obj.Add("skill_type",mMsg.readInt());
					// The skill name is built from the type id, e.g. skill_type 12 gives
					// "skill12". Because it is added right after skill_type, the lookup of
					// obj["skill_type"] succeeds.
					obj.Add("skill_name","skill" + obj["skill_type"]);
					obj.Add("paramX",mMsg.readInt());
					obj.Add("paramY",mMsg.readInt());
					obj.Add("paramID",mMsg.readUnsignedInt());
					obj.Add("resID",mMsg.readInt());
					InterClientEvent.Call_USE_SKILL(obj);
				}
				break;

			case 13329:
				{
					List<InterGoods> goods = new List<InterGoods>();
					Dictionary<object,object> obj = new Dictionary<object, object>();
					obj.Add("srcid", mMsg.readUnsignedInt());
					obj.Add("msg",readString(mMsg));
					obj.Add("page",mMsg.readInt());
					obj.Add("num",mMsg.readInt());
					// The loop bound is the unboxed "num" entry. Each good consumes seven integers
					// in a fixed order, and a count of 0 yields an empty list.
					for (int i = 0; i < (int)obj["num"]; i++)
					{
						InterGoods aGood = new InterGoods();
						aGood.pos = mMsg.readInt();
						aGood.good_id = mMsg.readInt();
						aGood.type_id = mMsg.readInt();
						aGood.number = mMsg.readInt();
						aGood.price_type = mMsg.readInt();
						aGood.price = mMsg.readInt();
						aGood.oldprice = mMsg.readInt();
						goods.Add(aGood);
					}
					obj.Add("data", goods);
					// The same goods list instance is attached to the NPC ghost, when present, and
					// to the vcoin shop NPC when the id matches. Changes made through one
					// reference are therefore visible through the other.
					lock (mMap.mGhosts)
					{
						if (mMap.mGhosts.ContainsKey(obj["srcid"].ToString()))
						{
							mMap.mGhosts[obj["srcid"].ToString()].mNpcGoodPage = (int)obj["page"];
							mMap.mGhosts[obj["srcid"].ToString()].mNpcGoods = (List<InterGoods>)obj["data"];
						}
					}
					// mVcoinShopNpcID is set by the 13201 message, so this match can only succeed
					// after that message has been received.
					if (mVcoinShopNpcID == (UInt32)obj["srcid"])
					{
						mVcoinShopNpc.mNpcGoodPage = (int)obj["page"];
						mVcoinShopNpc.mNpcGoods = (List<InterGoods>)obj["data"];
					}
					InterClientEvent.Call_NPC_SHOP(obj);
				}
				break;

			case 13361:
				{
					Dictionary<object,object> obj = new Dictionary<object, object>();
					obj.Add("npcid", mMsg.readUnsignedInt());
					obj.Add("result",mMsg.readInt());
					InterClientEvent.Call_NPC_BUY(obj);
				}
				break;

			case 13121:
				{
					Dictionary<object,object> obj = new Dictionary<object, object>();
					int count = mMsg.readInt();
					for (int i = 0; i < count; i++)
					{
						int shortcutId = mMsg.readInt();
						Dictionary<object,object> shortcut = new Dictionary<object, object>();
						shortcut.Add("shortcut_id", shortcutId);
						shortcut.Add("type", mMsg.readInt());
						shortcut.Add("param", mMsg.readInt());
						// Shortcuts are stored under the string form of their position in the
						// message ("0", "1", …), not under their shortcut_id.
						obj.Add(i.ToString(), shortcut);
					}
					InterClientEvent.Call_LOAD_SHORTCUT(obj);
				}
				break;

			case 13217:
				{
					List<int> settings = new List<int>();
					int count = mMsg.readInt();
					for (int i = 0; i < count; i++)
					{
						// The play settings are a plain integer list, forwarded in wire order and
						// not kept by this method.
						settings.Add(mMsg.readInt());
					}
					InterClientEvent.Call_LOAD_PLAYSETTING(settings);
				}
				break;

			case 13057:
				mMainCharacter.mAttackMode = mMsg.readInt();
				InterClientEvent.Call_CHANGE_ATTACK_MODE_RES(null);
				break;

			case 13201:
				// Remembers which NPC id is the vcoin shop, so later 13329 shop pages from that id
				// are copied into mVcoinShopNpc.
				mVcoinShopNpcID = mMsg.readUnsignedInt();
				mVcoinShopNpc.mName = PromptString.cVcoinShop;
				InterClientEvent.Call_VCOIN_SHOP_LIST(null);
				break;

			case 13137:
				{
					int taskId = mMsg.readInt();
					// The description state is read as a short, unlike most fields. The text is
					// still read even when the task is unknown, so the stream stays aligned.
					int despState = mMsg.readShort();
					string desp = readString(mMsg);
					// Only tasks already added by a 16146 message are updated; descriptions for
					// other ids are dropped and no event fires.
					if (mMainCharacter.mTasks.ContainsKey(taskId))
					{
						InterTask aTask = mMainCharacter.mTasks[taskId] as InterTask;
						aTask.mDespState = despState;
						aTask.mDesp = desp;
						InterClientEvent.Call_TASK_DESP(taskId);
					}
				}
				break;
				
			case 16132:
				{
					Dictionary<object,object> obj = new Dictionary<object, object>();
					// Hp-change entries are queued in mDelayMsg with an absolute due time instead
					// of raising an event here. The msgid key lets the queue hold both this kind
					// and the 16133 kind.
					obj.Add("msgid", 16132);
					obj.Add("srcid",mMsg.readUnsignedInt());
					obj.Add("newhp", mMsg.readInt());
					obj.Add("change", mMsg.readInt());
					obj.Add("ttdelay", mMsg.readInt());
					obj.Add("attacker",mMsg.readInt());
					// The due time is the current time plus the delay, e.g. getcurtime 5000 and
					// ttdelay 300 give tttime 5300. The flags integer is read after this line, so
					// flags is the last field of the payload.
					obj.Add("tttime", this.getcurtime() + (Int32)obj["ttdelay"]);
					obj.Add("flags", mMsg.readInt());
					mDelayMsg.Add(obj);
					break;
				}
			case 16133:
				{
					Dictionary<object,object> obj = new Dictionary<object, object>();
					obj.Add("msgid", 16133);
					obj.Add("srcid",mMsg.readUnsignedInt());
					obj.Add("ttdelay", mMsg.readInt());
					// Death entries compute tttime the same way but read ttdelay second, straight
					// after srcid, because the wire order differs from the hp-change message.
					obj.Add("tttime", this.getcurtime() + (Int32)obj["ttdelay"]);
					obj.Add("remainAliveTimes", mMsg.readInt());
					obj.Add("specialDead", mMsg.readInt());
					obj.Add("attacker",mMsg.readInt());
					mDelayMsg.Add(obj);
					break;
				}
			case 16282:
				{
					int slaveid=mMsg.readInt();
					InterClientEvent.Call_NOTIFY_SLAVE_DIE(slaveid);
                    break;
				}
			case 16134:
				netNotifyItemChange(mMsg);
				break;
			case 16139:
				netNotifyConsignItemChange(mMsg);
				break;
			case 16135:
				netNotifyPlayerChange(mMsg);
				break;
			case 16215:
				{
					UInt32 aid = mMsg.readUnsignedInt();
					String namePre = readString(mMsg);
					String namePro = readString(mMsg);
                    lock (mMap.mGhosts)
                    {
                        if (mMap.mGhosts.ContainsKey(aid.ToString()))
                        {
                            InterGhost aGhost = mMap.mGhosts[aid.ToString()];
                            aGhost.mNamePre = namePre;
                            // A "##icon##" marker anywhere in the prefix sets mIconAdd to 1 and is
                            // stripped out. For example, "##icon##Lord" is stored as "Lord". A
                            // prefix without the marker leaves mIconAdd as it was.
                            if (aGhost.mNamePre.IndexOf("##icon##") >= 0)
                            {
                                aGhost.mIconAdd = 1;
                                aGhost.mNamePre = aGhost.mNamePre.Replace("##icon##", "");
                            }
                            aGhost.mNamePro = namePro;
                            InterClientEvent.Call_NAME_ADD(aid);
                        }
                    }
                    break;
				}
			case 16290:
                {
                    int srcRebornLevel = mMsg.readInt();
                    // The first integer doubles as a selector. Values below 100000 mean a full
                    // reborn attribute block for the main character follows. Values of 100000 or
                    // more carry a reborn level offset by 100000, followed by the id of the
                    // character it belongs to.
                    if(srcRebornLevel<100000)
                    {
                        // The full block is 29 more integers: reborn stats first, then costs and
                        // limits, then the per-point increments. All of them are read in this
                        // fixed order.
                        mMainCharacter.mRebornLevel = srcRebornLevel;
                        mMainCharacter.mRebornPropsPoint = mMsg.readInt();
                        mMainCharacter.mDCReb = mMsg.readInt();
                        mMainCharacter.mMCReb = mMsg.readInt();
                        mMainCharacter.mSCReb = mMsg.readInt();
                        mMainCharacter.mACReb = mMsg.readInt();
                        mMainCharacter.mMACReb = mMsg.readInt();
                        mMainCharacter.mAccuracyReb = mMsg.readInt();
                        mMainCharacter.mDodgeReb = mMsg.readInt();
                        mMainCharacter.mHPMAXReb = mMsg.readInt();
                        mMainCharacter.mMPMAXReb = mMsg.readInt();
                        mMainCharacter.mRebornSuccessProb = mMsg.readInt();
                        mMainCharacter.mGiftRebornTimes = mMsg.readInt();
                        mMainCharacter.mRemainRebornTimes = mMsg.readInt();
                        mMainCharacter.mRebornNeedGameMoney = mMsg.readInt();
                        mMainCharacter.mRebornNeedVCoin = mMsg.readInt();
                        mMainCharacter.mNeedLevel = mMsg.readInt();
                        mMainCharacter.mDownLevel = mMsg.readInt();
                        mMainCharacter.mAddAttrPoint = mMsg.readInt();

                        mMainCharacter.IncrDCPoint = mMsg.readInt();
                        mMainCharacter.IncrMCPoint = mMsg.readInt();
                        mMainCharacter.IncrSCPoint = mMsg.readInt();
                        mMainCharacter.IncrACPoint = mMsg.readInt();
                        mMainCharacter.IncrMACPoint = mMsg.readInt();
                        mMainCharacter.IncrHPMAXPoint = mMsg.readInt();
                        mMainCharacter.IncrMPMAXPoint = mMsg.readInt();
                        mMainCharacter.IncrAccuracyPoint = mMsg.readInt();
                        mMainCharacter.IncrDodgePoint = mMsg.readInt();

                        InterClientEvent.Call_REBORNATTRIBUTE_CHANGE(null);
                    }
                    else
                    {
                        UInt32 srcid = mMsg.readUnsignedInt();
                        // Source id 0 means the main character. For example, 100004 with srcid 0
                        // sets the main character's reborn level to 4; this branch raises no
                        // event.
                        if(srcid==0)
                        {
                            if(mMainCharacter!=null)
                            {
                                mMainCharacter.mRebornLevel = srcRebornLevel - 100000;
                            }
                        }
                        else
                        {
                            lock (mMap.mGhosts)
                            {
                                if (mMap.mGhosts != null)
                                {
                                    if (mMap.mGhosts.ContainsKey(srcid.ToString()))
                                    {
                                        // Other characters are updated only if their ghost is
                                        // known. The same example value 100004 gives them level 4
                                        // and raises the new-reborn notification with their id.
                                        mMap.mGhosts[srcid.ToString()].mRebornLevel = srcRebornLevel - 100000;
                                        InterClientEvent.Call_NOTIFY_NEW＿REBORNATTRIBUTE_CHANGE(srcid);
                                    }
                                }
                            }
                            
                        }
                    }
                    
                    break;
                }

            case 16137:
                {
				// A full attribute refresh: 26 integers are read in fixed wire order before the
				// Allce value.
				mMainCharacter.mMaxHp = mMsg.readInt();
				mMainCharacter.mMaxMp = mMsg.readInt();
				mMainCharacter.mMaxBurden = mMsg.readInt();
				mMainCharacter.mBurden = mMsg.readInt();
				mMainCharacter.mMaxLoad = mMsg.readInt();
				mMainCharacter.mLoad = mMsg.readInt();
				mMainCharacter.mMaxBrawn = mMsg.readInt();
				mMainCharacter.mBrawn = mMsg.readInt();
				mMainCharacter.mMaxAC = mMsg.readInt();
				mMainCharacter.mAC = mMsg.readInt();
				mMainCharacter.mMaxMAC = mMsg.readInt();
				mMainCharacter.mMAC = mMsg.readInt();
				mMainCharacter.mMaxDC = mMsg.readInt();
				mMainCharacter.mDC = mMsg.readInt();
				mMainCharacter.mMaxMC = mMsg.readInt();
				mMainCharacter.mMC = mMsg.readInt();
				mMainCharacter.mMaxSC = mMsg.readInt();
				mMainCharacter.mSC = mMsg.readInt();
				mMainCharacter.mAccuracy = mMsg.readInt();
				mMainCharacter.mDodge = mMsg.readInt();
				mMainCharacter.mCritRate = mMsg.readInt();	
				mMainCharacter.mLuckyValue=mMsg.readInt();	
				mMainCharacter.mVip=mMsg.readInt();
				mMainCharacter.mAngerMax = mMsg.readInt();
				mMainCharacter.mShenshi = mMsg.readInt();
				mMainCharacter.mZhenqi = mMsg.readInt();
                Dictionary<object, object> obj = new Dictionary<object, object>();
                // The old Allce value is captured before it is overwritten, so the event receives
                // both the old and new values, e.g. old 120 and new 150.
                obj.Add("oldAllce", mMainCharacter.mAllce);
                mMainCharacter.mAllce = mMsg.readInt();
                obj.Add("newAllce", mMainCharacter.mAllce);
				InterClientEvent.Call_ATTRIBUTE_CHANGE(obj);
                }
				break;
				
			case 16136:
				{
					int skilltypeid = mMsg.readInt();
					int skilllevel = mMsg.readInt();
					int skillexp = mMsg.readInt();
					int skillParam = mMsg.readInt();
					int isactive = mMsg.readInt();
                    lock (mMainCharacter.mSkills)
                    {
                        // An existing skill entry is updated in place; otherwise a new InterSkill
                        // is created with the same values and stored under its type id.
                        if (mMainCharacter.mSkills.ContainsKey(skilltypeid))
                        {
                            InterSkill aSkill = (InterSkill)mMainCharacter.mSkills[skilltypeid];
                            aSkill.mLevel = skilllevel;
                            aSkill.mExp = skillexp;
                            aSkill.mParam1 = skillParam;
                            aSkill.misactive = isactive;
                        }
                        else
                        {
                            InterSkill aSkill = new InterSkill();
                            aSkill.mTypeID = skilltypeid;
                            aSkill.mLevel = skilllevel;
                            aSkill.mExp = skillexp;
                            aSkill.mParam1 = skillParam;
                            aSkill.misactive = isactive;
                            mMainCharacter.mSkills[skilltypeid] = aSkill;
                        }
                        // Type id 0 acts as a reset: after the store above, the skill dictionary
                        // is replaced by a new empty one. The event is still raised with id 0.
                        if (skilltypeid == 0)
                        {
                            mMainCharacter.mSkills = new Dictionary<object, object>();
                        }
                    }

                    Dictionary<object, object> obj = new Dictionary<object, object>();
                    obj.Add("skill_isactive", isactive);
                    obj.Add("skill_type", skilltypeid);

					InterClientEvent.Call_SKILL_CHANGE(obj);
				}
				break;

			case 16144:
				// Balances are read first, then six change amounts. The deltas arrive as gm, vc,
				// gmb, vcb, consign gm, consign vc, which is not the same order as the balances.
				// Keep each read paired with the right key.
				mMainCharacter.mGameMoney = mMsg.readInt();
				mMainCharacter.mGameMoneyBind = mMsg.readInt();
				mMainCharacter.mVCoin = mMsg.readInt();
				mMainCharacter.mVCoinBind = mMsg.readInt();
				mMainCharacter.mConsignGameMoney = mMsg.readInt();
				mMainCharacter.mConsignVcoin = mMsg.readInt();
				{
					Dictionary<object,object> obj = new Dictionary<object, object>();
					obj.Add("gm_change", mMsg.readInt());
					obj.Add("vc_change", mMsg.readInt());
					obj.Add("gmb_change",mMsg.readInt());
					obj.Add("vcb_change",mMsg.readInt());
					obj.Add("consign_gm_change", mMsg.readInt());
					obj.Add("consign_vc_change",mMsg.readInt());
					InterClientEvent.Call_GAMEMONEY_CHANGE(obj);
				}
				break;
			case 16333:
				// These three values update the main character silently; no event is raised.
				mMainCharacter.timelevel=mMsg.readInt();
				mMainCharacter.yuanshenlevel=mMsg.readInt();
				mMainCharacter.mRemainTimeTipEquipt=mMsg.readInt();
				break;
			case 16145:
				{
					Dictionary<object,object> obj = new Dictionary<object, object>();
					obj.Add("id", mMsg.readUnsignedInt());
					obj.Add("hp",mMsg.readInt());
					obj.Add("mp",mMsg.readInt());
					obj.Add("flag",mMsg.readInt());
					// Negative hp or mp values are clamped to 0 before use, e.g. hp -30 is stored
					// and sent as 0.
					if((int)obj["hp"] < 0)
					{
						obj["hp"] = 0;
					}
					if((int)obj["mp"] < 0)
					{
						obj["mp"] = 0;
					}
                    lock (mMap.mGhosts)
                    {
                        if (mMap.mGhosts.ContainsKey(obj["id"].ToString()))
                        {
                            // hp_change is added only for the main character whose ghost is
                            // present. It is computed before the ghost's mHp is overwritten: when
                            // the ghost entry is the main character object inserted by 12291, the
                            // assignment below would otherwise make the difference 0. For example,
                            // 500 to 420 gives -80.
                            if ((uint)obj["id"] == mMainCharacter.mID)
                            {
                                obj.Add("hp_change", (int)obj["hp"] - mMainCharacter.mHp);
                            }
                            mMap.mGhosts[obj["id"].ToString()].mHp = (int)obj["hp"];
                            mMap.mGhosts[obj["id"].ToString()].mMp = (int)obj["mp"];
                        }
                    }

					InterClientEvent.Call_HPMP_CHANGE(obj);
					break;
				}
				
			case 16146:
				{
					InterTask aTask = new InterTask();
					
					aTask.mTaskID = mMsg.readInt();//readTaskID
					aTask.mFlags = mMsg.readInt();
					// State and the first three params are shorts, while mParam_4 is an int; these
					// widths must match the wire.
					aTask.mState = mMsg.readShort();
					aTask.mParam_1 = mMsg.readShort();
					aTask.mParam_2 = mMsg.readShort();
					aTask.mParam_3 = mMsg.readShort();
					aTask.mParam_4 = mMsg.readInt();
					aTask.mName = readString(mMsg);
					aTask.mShortDesp = readString(mMsg);
					
					// The task is stored by id, replacing any earlier task with the same id; the
					// main character's task table is not locked here.
					mMainCharacter.mTasks[aTask.mTaskID] = aTask;
					
					InterClientEvent.Call_TASK_CHANGE(aTask);
				}
				break;
				
			case 16147:
				mMainCharacter.mExperience = mMsg.readUnsignedInt();
				mMainCharacter.mExperienceNext = mMsg.readUnsignedInt();
				{
					Dictionary<object,object> obj = new Dictionary<object, object>();
					// Both experience totals are stored before the change amount is read; only the
					// change amount is put in the event.
					obj.Add("ExperienceChangeValue",mMsg.readInt());
					InterClientEvent.Call_EXP_CHANGE(obj);
				}
				break;
				
			case 16148:
				mMainCharacter.mLevel = mMsg.readInt();
				InterClientEvent.Call_LEVEL_CHANGE(null);
				break;
				
			case 16151:
				netNotifyItemDesp(mMsg);
				break;
				
			case 16166:
				{
					InterSkillDef sd = new InterSkillDef();
					sd.skill_id = mMsg.readInt();
					sd.L1_train = mMsg.readInt();
					sd.L1_need = mMsg.readInt();
					sd.L2_train = mMsg.readInt();
					sd.L2_need = mMsg.readInt();
					sd.L3_train = mMsg.readInt();
					sd.L3_need = mMsg.readInt();
					sd.spell_def = mMsg.readInt();
					sd.spell = mMsg.readInt();
					// Skill definitions are cached by skill id. A repeated id overwrites the
					// cached entry, and no event is raised.
					mSkillDesp[sd.skill_id] = sd;
				}
				break;

			case 16286:
				{
					InterHuntLifeDef sd = new InterHuntLifeDef();
					sd.huntlifeid = mMsg.readInt();
					sd.huntname = readString(mMsg); 
					sd.prob = mMsg.readInt();
					sd.dc = mMsg.readInt();
					sd.dcmax = mMsg.readInt();
					sd.mc = mMsg.readInt();
					sd.mcmax = mMsg.readInt();
					sd.sc = mMsg.readInt();
					sd.scmax = mMsg.readInt();
					sd.ac = mMsg.readInt();
					sd.acmax = mMsg.readInt();
					sd.mac = mMsg.readInt();
					sd.macmax = mMsg.readInt();
					sd.hp = mMsg.readInt();
					sd.mp = mMsg.readInt();
					sd.accuracy = mMsg.readInt();
					sd.dodge = mMsg.readInt();
					sd.luck = mMsg.readInt();
					sd.critrate = mMsg.readInt();
					sd.antimagic = mMsg.readInt();

					// Hunt-life definitions are cached by id in the same overwrite-on-repeat way,
					// also with no event.
					mHuntLifeDesp[sd.huntlifeid] = sd;
				}
				break;

			case 16287:
				{
					// Seventeen hunt-life bonus values are read in fixed order onto the main
					// character before the notification.
					mMainCharacter.mHuntLifeDC = mMsg.readInt() ;
					mMainCharacter.mHuntLifeDCMAX= mMsg.readInt() ;
					mMainCharacter.mHuntLifeMC= mMsg.readInt() ;
					mMainCharacter.mHuntLifeMCMAX= mMsg.readInt() ;
					mMainCharacter.mHuntLifeSC= mMsg.readInt() ;
					mMainCharacter.mHuntLifeSCMAX= mMsg.readInt() ;
					mMainCharacter.mHuntLifeAC= mMsg.readInt() ;
					mMainCharacter.mHuntLifeACMAX= mMsg.readInt() ;
					mMainCharacter.mHuntLifeMAC= mMsg.readInt() ;
					mMainCharacter.mHuntLifeMACMAX= mMsg.readInt() ;
					mMainCharacter.mHuntLifeHP= mMsg.readInt() ;
					mMainCharacter.mHuntLifeMP= mMsg.readInt() ;
					mMainCharacter.mHuntLifeAccuracy= mMsg.readInt() ;
					mMainCharacter.mHuntLifeDodge= mMsg.readInt() ;
					mMainCharacter.mHuntLifeLuck= mMsg.readInt() ;
					mMainCharacter.mHuntLifeCritRate= mMsg.readInt() ;
					mMainCharacter.mHuntLifeAntiMagic= mMsg.readInt() ;
					InterClientEvent.Call_HUNTLIFE_ADD_ATTRINFO(null);
				}
				break;
				
			case 16289:
				{
					InterClientEvent.Call_HUNTLIFE_SUC(mMsg.readInt()) ;
				}
				break;
				
			case 16152:
				mMainCharacter.mGuildName = readString(mMsg);
				mMainCharacter.mGuildTitle = mMsg.readInt();
				mMainCharacter.GuildDonation = mMsg.readInt();
				mMainCharacter.MemberDonation = mMsg.readInt();
				mMainCharacter.mGuildSet = mMsg.readUnsignedInt();
				InterClientEvent.Call_GUILD_INFO(null);
				break;

			case 14081:
				{
					int guildCount = mMsg.readInt();
					// A full guild list replaces the whole dictionary, so guilds that are missing
					// from this message disappear. A repeated name keeps the last entry.
					mGuildList = new Dictionary<string, InterGuild>();
					for (int i = 0; i < guildCount; i++)
					{
						InterGuild aGuild = new InterGuild();
						aGuild.mName = readString(mMsg);
						aGuild.mMemberNumber = mMsg.readInt();
						aGuild.mDesp = readString(mMsg);
						aGuild.mMasterLevel = mMsg.readInt();
						mGuildList[aGuild.mName] = aGuild;
					}
					InterClientEvent.Call_LIST_GUILD(null);
				}
				break;

			case 14097:
				{
					InterGuild aGuild = new InterGuild();
					aGuild.mName = readString(mMsg);
					aGuild.mMemberNumber = mMsg.readInt();
					aGuild.mDesp = readString(mMsg);
					aGuild.mNotice = readString(mMsg);
					aGuild.mDonation = mMsg.readInt();
					aGuild.mMasterName = readString(mMsg);
					aGuild.mMydonation = mMsg.readInt();
					aGuild.mMasterLevel = mMsg.readInt();
					aGuild.mLevel = mMsg.readInt();
					aGuild.IsKingGuild = mMsg.readInt();
					aGuild.Member_Max = mMsg.readInt();
					aGuild.mGuildPower = mMsg.readInt();
					aGuild.mNextLevelDonation = mMsg.readInt();
					aGuild.guild_set = mMsg.readUnsignedInt();
					// A detailed guild record is stored or replaces the entry by name. Any member,
					// enemy or friend collections the previous object held are not carried over to
					// the new InterGuild.
					mGuildList[aGuild.mName] = aGuild;
					InterClientEvent.Call_GET_GUILD_INFO(null);
				}
				break;

			case 14161:
				{
					String name = readString(mMsg);
					int memberType = mMsg.readInt();
					Dictionary<object,object> aMembers = new Dictionary<object, object>();

					int entries = mMsg.readInt();
					for(int i = 0 ; i < entries ; i ++) {
						Dictionary<object,object> member = new Dictionary<object, object>();
						member.Add("nick_name", readString(mMsg));
						// Member title, online, gender, job and level are shorts. The last four
						// fields are ints.
						member.Add("title", mMsg.readShort());
						member.Add("online", mMsg.readShort());
						member.Add("gender", mMsg.readShort());
						member.Add("job", mMsg.readShort());
						member.Add("level", mMsg.readShort());
						member.Add("lasttime", mMsg.readInt());
						member.Add("vip", mMsg.readInt());
						member.Add("donation", mMsg.readInt());
						member.Add("rebornlevel", mMsg.readInt());
						// Members are keyed by nickname, so a repeated nickname keeps the later
						// record.
						aMembers[member["nick_name"]] = member;
					}

					// Members are attached only to a guild already in the list. Type 101 fills
					// mRealMembers and type 100 fills mEnteringMembers; other types are read and
					// dropped. The event fires in every case.
					if(mGuildList.ContainsKey(name)) {
						InterGuild aGuild = mGuildList[name];
						if(memberType == 101) {
							aGuild.mRealMembers = aMembers;
						}
						if(memberType == 100) {
							aGuild.mEnteringMembers = aMembers;
						}
					}

					InterClientEvent.Call_LIST_GUILD_MEMBER(null);
				}
				break;
				
			case 16241:
				// Clearing the list is followed by 16243 records that add guilds one by one, and
				// then by 16242, which announces the rebuilt list.
				mGuildList.Clear();
				break;
				
			case 16242:
				InterClientEvent.Call_LIST_GUILD(null);
				break;
				
			case 16243:
				{
					InterGuild aGuild = new InterGuild();
					aGuild.mName = readString(mMsg);
					aGuild.mMemberNumber = mMsg.readInt();
					aGuild.mMasterLevel = mMsg.readInt();
					aGuild.mMasterName = readString(mMsg);
					aGuild.mDonation = mMsg.readInt();
					aGuild.mLevel = mMsg.readInt();
					aGuild.IsKingGuild=mMsg.readInt();
					aGuild.Member_Max=mMsg.readInt();
					aGuild.guild_set = mMsg.readUnsignedInt();
					// Add, unlike the indexer used elsewhere, throws ArgumentException if a guild
					// with this name is already in the list.
					mGuildList.Add(aGuild.mName, aGuild);
				}
				break;

			case 14177:
				{
					String name = readString(mMsg);
					Dictionary<object,object> aEnemys = new Dictionary<object, object>();

					int entries = mMsg.readInt();
					for(int i = 0 ; i < entries ; i ++) {
						Dictionary<object,object> enemy = new Dictionary<object, object>();
						enemy.Add("guild_name", readString(mMsg));
						aEnemys[enemy["guild_name"]] = enemy;
					}
					
					if(mGuildList.ContainsKey(name)) {
						InterGuild aGuild = mGuildList[name];
						// An empty enemy list is stored as null rather than as an empty
						// dictionary, so readers of mEnemys must check for null. The friend list
						// below never uses null.
						if(entries == 0) {
							aGuild.mEnemys = null;
						} else {
							aGuild.mEnemys = aEnemys;
						}
					}
					
					InterClientEvent.Call_LIST_GUILD_ENEMY(null);
				}
				break;

			case 14193:
				{
					String name = readString(mMsg);
					Dictionary<object, object> aFriends = new Dictionary<object, object>();
					
					int entries = mMsg.readInt();
					for(int i = 0 ; i < entries ; i ++) {
						Dictionary<object,object> friend = new Dictionary<object, object>();
						friend.Add("guild_name", readString(mMsg));
						aFriends[friend["guild_name"]] = friend;
					}
					
					if(mGuildList.ContainsKey(name)) {
						InterGuild aGuild = mGuildList[name];
						aGuild.mFriends = aFriends;
					}
					
					InterClientEvent.Call_LIST_GUILD_FRIEND(null);
				}
				break;

			case 16153:
				{
					Dictionary<object,object> obj = new Dictionary<object, object>();
					obj.Add("id", mMsg.readUnsignedInt());
					obj.Add("guild_name",readString(mMsg));
					obj.Add("guild_title",mMsg.readInt());
                    lock (mMap.mGhosts)
                    {
                        // A guild update for an unknown id creates a stub ghost that holds only
                        // its id and guild fields, so later messages for that id find an entry.
                        if (mMap.mGhosts.ContainsKey(obj["id"].ToString()))
                        {
                            mMap.mGhosts[obj["id"].ToString()].mGuildName = (String)obj["guild_name"];
                            mMap.mGhosts[obj["id"].ToString()].mGuildTitle = (int)obj["guild_title"];
                        }
                        else
                        {
                            InterGhost aGhost = new InterGhost();
                            aGhost.mID = (UInt32)obj["id"];
                            aGhost.mGuildName = (String)obj["guild_name"];
                            aGhost.mGuildTitle = (int)obj["guild_title"];
                            mMap.mGhosts[aGhost.mID.ToString()] = aGhost;
                        }
                    }
					InterClientEvent.Call_GHOST_GUILD_INFO(obj);
				}
				break;
				
			case 16165:
				{
					Dictionary<object,object> obj = new Dictionary<object, object>();
					obj.Add("id", mMsg.readUnsignedInt());
					obj.Add("group_id",mMsg.readInt());
					obj.Add("group_name",readString(mMsg));
					obj.Add("group_leader",readString(mMsg));
                    lock (mMap.mGhosts)
                    {
                        // Group details are applied only to known ghosts; the event is raised
                        // either way.
                        if (mMap.mGhosts.ContainsKey(obj["id"].ToString()))
                        {
                            mMap.mGhosts[obj["id"].ToString()].mGroupID = (int)obj["group_id"];
                            mMap.mGhosts[obj["id"].ToString()].mGroupName = (String)obj["group_name"];
                            mMap.mGhosts[obj["id"].ToString()].mGroupLeader = (String)obj["group_leader"];
                        }
                    }
					InterClientEvent.Call_GROUP_INFO(obj);
				}
				break;
			
			case 16160:
				mMainCharacter.mGhostMode = mMsg.readInt();
                lock (mMainCharacter.mSkills)
                {
                    // Changing ghost mode discards every learned skill and item by assigning new
                    // empty dictionaries. Each old dictionary is locked while it is replaced.
                    mMainCharacter.mSkills = new Dictionary<object, object>();
                }

                lock (mMainCharacter.mItems)
                {
                    mMainCharacter.mItems = new Dictionary<object, object>();
                }
                
				InterClientEvent.Call_GHOST_MODE_NOTIFY(null);
				break;
				
			case 16161:{
					Dictionary<object,object> obj = new Dictionary<object, object>();
					obj.Add("lv", mMsg.readInt());
					obj.Add("flags",mMsg.readInt());
					obj.Add("msg",readString(mMsg));
					InterClientEvent.Call_ALERT_NOTIFY(obj);}
				break;
				
			case 16162:{
					Dictionary<object,object> obj = new Dictionary<object, object>();
					obj.Add("srcid",mMsg.readInt());
					obj.Add("type",mMsg.readInt());
					// A relive clears every pending delayed hp/death entry. The srcid is read as a
					// signed int, and its string form is used as the ghost key; a matching ghost
					// has mDead set back to 0.
					mDelayMsg.RemoveRange(0,mDelayMsg.Count);
                    lock (mMap.mGhosts)
                    {
                        if (mMap.mGhosts.ContainsKey(obj["srcid"].ToString()))
                        {
                            mMap.mGhosts[obj["srcid"].ToString()].mDead = 0;
                        }
                    }
					InterClientEvent.Call_RELIVE_NOTIFY(obj);}
				break;
				
			case 16163:
				{
				mMainCharacter.mGroupID = mMsg.readInt();
				mMainCharacter.mGroupPickMode = mMsg.readInt();
				mMainCharacter.mGroupName = readString(mMsg);
				mMainCharacter.mGroupLeader = readString(mMsg);
				int entries = mMsg.readInt();
				// The old member list is copied aside before the list is cleared, so live state
				// from earlier 16164 messages can be carried over by name.
				Dictionary<object,object>[] tempmember = new Dictionary < object, object  >[mMainCharacter.mGroupMembers.Count];
				mMainCharacter.mGroupMembers.CopyTo(tempmember);
				mMainCharacter.mGroupMembers.Clear();
				
				for(int i = 0 ; i < entries ; i ++) {
					Dictionary<object,object> member = new Dictionary<object, object>();
					member.Add("name",readString(mMsg));
					member.Add("levels",mMsg.readInt());
					member.Add("jobs",mMsg.readInt());
					member.Add("genders",mMsg.readInt());
					member.Add("vips",mMsg.readInt());
					member.Add("rebornlevel", mMsg.readInt());
					for(int j=0; j<tempmember.Length;j++)
					{
						// Only old members that already have a "state" key, which is set by 16164,
						// pass their state, hp and mp to the new entry with the same name. Members
						// new to the group start without these keys.
						if (Equals(tempmember[j]["name"], member["name"]) && tempmember[j].ContainsKey("state"))
						{
							member["state"]=tempmember[j]["state"];
							member["hp"]=tempmember[j]["hp"];
							member["mp"]=tempmember[j]["mp"];
						}
					}
					mMainCharacter.mGroupMembers.Add(member);
				}
				InterClientEvent.Call_GROUP_INFO_CHANGE(null);
				tempmember=null;
				}
				break;
			case 16164:
			{
				mMainCharacter.mGroupID = mMsg.readInt();
				int number = mMsg.readInt();
				// State updates are applied by position, matching the order of the member list
				// built by 16163. Each entry reads six integers into the existing member
				// dictionary.
				for(int i = 0 ; i < number ; i ++) {
					if (i<mMainCharacter.mGroupMembers.Count)
					{
					Dictionary<object,object> member=mMainCharacter.mGroupMembers[i];	
					member["state"] = mMsg.readInt();
					member["hp"] = mMsg.readInt();
					member["mp"] = mMsg.readInt();
					member["mhp"] = mMsg.readInt();
					member["mmp"] = mMsg.readInt();
					member["level"] = mMsg.readInt();
					}
				}
				InterClientEvent.Call_GROUP_STATE(null);
			}
				break;
			case 16168:
				{
					InterMapConn c = new InterMapConn();
					c.mMapID = readString(mMsg);
					c.mDesMapID=readString(mMsg);
					c.mDesMapName=readString(mMsg);
					c.mFromX=mMsg.readInt();
					c.mFromY=mMsg.readInt();
					c.mDesX=mMsg.readInt();
					c.mDesY=mMsg.readInt();
					c.mSize=mMsg.readInt();
					// Connections for a different map are still fully read, which keeps the reader
					// aligned, but they are not stored. Only connections for the current map are
					// kept and announced.
					if(mMap.mMap_ID==c.mMapID)
					{
					    lock (mMap.mConn)
					    {
						    mMap.mConn.Add(c);
					    }
						InterClientEvent.Call_MAP_CONN(c);
					}
				}
				break;
			case 16169:
				{
					InterMapSafeArea c = new InterMapSafeArea();
					c.mMapID = readString(mMsg);
					c.mX = mMsg.readInt();
					c.mY = mMsg.readInt();
					c.mSize = mMsg.readInt();
					// Safe areas follow the same current-map filter and are added under a lock on
					// the list.
					if(mMap.mMap_ID==c.mMapID)
					{
                        lock (mMap.mSafeArea)
                        {
						    mMap.mSafeArea.Add(c);
                        }
						InterClientEvent.Call_MAP_SAFEAREA(c);
					}
				}
				break;
			case 16228:
				{
					InterMapMiniNpc c=new InterMapMiniNpc();
					c.mMapID = readString(mMsg);
					c.mNpcName = readString(mMsg);
					c.mAliasName = readString(mMsg);
					c.mX = mMsg.readInt();
					c.mY = mMsg.readInt();
					// Mini-map NPCs are filtered and stored the same way, but no event is raised
					// for them.
					if(mMap.mMap_ID==c.mMapID)
					{
                        lock (mMap.mMiniNpc)
                        {
						    mMap.mMiniNpc.Add(c);
                        }
					}
					
				}
				break;
				
			case 12992:
				{
				 Dictionary<object,object> obj = new Dictionary<object, object>();
				obj.Add("name",readString(mMsg));
				InterClientEvent.Call_PLAYER_TITLE(obj);
				}
				break;
				
			case 13492:
				{
					Dictionary<object,object> obj = new Dictionary<object, object>();
					// NPC name payload order is srcid, time, title, message; nothing is stored
					// locally.
					obj.Add("srcid",mMsg.readUnsignedInt());
					obj.Add("time",mMsg.readInt());
					obj.Add("title",readString(mMsg));
					obj.Add("msg", readString(mMsg));
					InterClientEvent.Call_NPC_NAME(obj);
				}
				break;
			case 16176:
				{
				UInt32 srcid=mMsg.readUnsignedInt();
				int showflag=mMsg.readInt();
                lock (mMap.mGhosts)
                {
                    // The show flags are applied, and the event raised, only for a known ghost;
                    // the event is raised while the ghost lock is still held.
                    if (mMap.mGhosts.ContainsKey(srcid.ToString()))
                    {
                        InterGhost aGhost = mMap.mGhosts[srcid.ToString()];
                        aGhost.mNpcShowFlags = showflag;
                        InterClientEvent.Call_NPC_SHOW_FLAGS(aGhost);
                    }
                }
				}
                break;



            //弹出灰色公告栏
			case 16240:
				netNotifyBlackBoard(mMsg);
				break;

			case 16339:
				netNotifyRefreshGuildShop();
				break;

			case 16340:
				netNotifyGuildShop_Update(mMsg);
				break;

			case 16177:
				netNotifyJoinGroupToLeader(mMsg);
				break;

			case 16261:
				netNotifyGroupOneWorld(mMsg);
				break;

			case 16178:
				netNotifyInviteGroupToMember(mMsg);
				break;

			case 16179:
				netNotifyFindRoadGoto(mMsg);
				break;

			case 16332:
				netResScreenCountDown(mMsg);
				break;

			case 16303:
				netNotifyDisposeFlag(mMsg);
				break;

			case 16180:
				netNotifyGroupChat(mMsg);
				break;

			case 16181:
				netNotifyNormalChat(mMsg);
				break;

			case 16182:
				netNotifyTradeInvite(mMsg);
				break;

			case 16183:
				netNotifyTradeInfo(mMsg);
				break;

			case 16184:
				netNotifyTradeItemChange(mMsg);
				break;

			case 16185:
				netNotifyMapItemOwner(mMsg);
				break;

			case 16192:
				netNotifyPKStateChange(mMsg);
				break;

			case 16193:
				netNotifyMonsterAddInfo(mMsg);
				break;

			case 16277:
				netNotifySlaveAddInfo(mMsg);
				break;

			case 16194:
				netNotifyStatusChange(mMsg);
				break;

			case 16195:
				netNotifyItemTalk(mMsg);
				break;

			case 16231:
				netNotifyPlayerTalk(mMsg);
				break;
			case 16196:
				netNotifyPlayerAddInfo(mMsg);
				break;

			case 16197:
				netNotifyCountDown(mMsg);
				break;

            case 16300:
                netNotifyFBCountDown(mMsg);
                break;

            case 16301:
                netNotifyEnableWindow(mMsg);
                break;

			case 16198:
				netNotifyMiniMapConn(mMsg);
				break;

			case 16199:
				netNotifyPlayEffect(mMsg);
				break;

			case 16336:
				netNotifyUseSkillEx(mMsg);
				break;

			case 16200:
				netNotifyGameParam(mMsg);
				break;

			case 16201:
			// Two ids share one handler, so both are decoded identically by
			// netNotifyInfoItemChange.
			case 216184:
				netNotifyInfoItemChange(mMsg);
				break;

			case 16209:
				netNotifySessionClosed(mMsg);
				break;
				
			case 12945:
				netResInfoPlayer(mMsg);
				break;
				
			case 12881:
				netResUseSkill(mMsg);
				break;
				
			case 16211:
				netNotifyWarInfo(mMsg);
				break;
				
			case 16212:
				netNotifyMapOption(mMsg);
				break;
				
			case 16213     :
				netNotifyGuildCondition(mMsg);
				break;
				
			case 16214     :
				netNotifySlotAdd(mMsg);
				break;

			case 13937     :
				netResInfoItemExchange(mMsg);
			break;

			case 13953     :
				netResItemExchange(mMsg);
			break;

			case 13985:
				netResProtectItem(mMsg);
				break;
				
			case 14849 :
				netResMergeSteel(mMsg);
				break;
				
			case 14865 :
				netResUpgradeEquip(mMsg);
				break;
				
			case 14897 :
				netResExchangeUpgrade(mMsg);
				break;
				
			case 14881 :
				netResReRandAdd(mMsg);
				break;
				
			case 14945:
				netResClean(mMsg);
				break;

			case 14867 :
				netResGemStoneFusion(mMsg);
				break;

			case 14869 :
				netResGemStoneInlay(mMsg);
				break;

			case 16216 :
				netNotifyURL(mMsg);
				break;

			case 16217:
				netNotifyFreeReliveLevel(mMsg);
				break;

			case 16224:
				netNotifyGUIShowTag(mMsg);
				break;

			case 16225:
				netNotifySetModel(mMsg);
				break;

			case 16226:
				netNotifyChinaLimitLv(mMsg);
				break;

			case 16291:
				netNotifySignTime(mMsg);
				break;

			case 16227:
				netNotifyMonsterChat(mMsg);
				break;

			case 15137:
				netResUpdateTicket(mMsg);
				break;

			case 16229:
				netNotifyOfflineExpInfo(mMsg);
				break;

			
			case 16230:
				netNotifyTeamInfo(mMsg);
				break;

			case 15185:
				netResGetChartInfo(mMsg);
				break;

			case 16296:
				netResGetConsignBuyInfo(mMsg);
				break;

			case 16294:
				netResConsignSellStatusChange(mMsg);
				break;

			case 16285:
				netResGetHuntLifeInfo(mMsg);
				break;

			case 16232:
				netNotifyProsperityChange(mMsg);
				break;

			case 14870:
				netResUpgradeNoGold(mMsg);
				break;

			case 16233:
				netNotifyGuiOpenPanel(mMsg);
				break;

			case 14593:
				netNotifyFriendChange(mMsg);
				break;

			case 14609:
				netNotifyFriendFresh(mMsg);
				break;


			case 16244:
				netNotifyItemPlusDesp(mMsg);
				break;

			case 16245:
				netNotifyHighFocus(mMsg);
				break;

			case 16246:
				netNotifyGuiShowMergeEquip(mMsg);
				break;

			case 16247:
				netNotifyListTalkList(mMsg);
				break;

			case 16248:
				netNotifyListTalkContent(mMsg);
				break;

			case 16249:
				netNotifyListTalkTitle(mMsg);
				break;

			case 16256:
				netNotifyAchieveDone(mMsg);
				break;

			case 16257:
				netNotifyFreeDirectFly(mMsg);
				break;

			case 16258:
				netNotifyGotoEnd(mMsg);
				break;

			case 16263:
				netNotifyVipInfo(mMsg);
				break;

			case 16266:
				netNotifyIfVip(mMsg);
				break;

			case 16304:
				netNotifyVipDrawStatus(mMsg);
				break;

			case 16268:
				netNotifyHaveNoVipProps(mMsg);
				break;

			case 16276:
				netNotifyItemStrongInfo(mMsg);
				break;

			case 16138:
				netNotifyGemFusionInfo(mMsg);
				break;

			case 16279:
				netNotifyShowGiftList(mMsg);
				break;

			case 16281:
			{
				Dictionary<object,object> obj = new Dictionary<object, object>();
				// Icon type and state are forwarded without being stored.
				obj.Add ("type", mMsg.readInt ());
				obj.Add ("stat", mMsg.readInt ());
				InterClientEvent.Call_NOTIFY_SHOW_ICON(obj);
			}
			break;

			case 16283:
				netNotifyAutoFight(mMsg);
				break;

			case 16338:
				netNotifyGuildShop(mMsg);
				break;


			case 16344:
				netNotifyStrengthenParam(mMsg);
				break;

			case 16343:
				netNotifyFastStrengthen(mMsg);
				break;
				
			case 16345:
				netNotifyNewFunction(mMsg);
				break;
				
			case 16352:
				netNotifyActivityLevel(mMsg);
				break;
				
			case 16353:
				netNotifySecretParam(mMsg);
				break;
				
			case 16354:
				netNotifySecretResult(mMsg);
				break;
				
			case 16355:
				netNotifySecretType(mMsg);
				break;
			
			case 16356:
				netNotifyGuildLevel(mMsg);
				break;
				
			case 16357:
				cNotifyEveryDayWindowid(mMsg);
				break;
				
			case 16359:
				netNotifyMainPlayerLocalPosition(mMsg);
				break;
				
			case 16361:
				netNotifyNewMail(mMsg);
				break;
				
			case 16362:
				netNotifyDeleteMessages(mMsg);
				break;
				
			case 16364:
				netNotifyMail(mMsg);
				break;
				
			case 16366:
				netNotifyMailTitle(mMsg);
				break;
				
			case 16368:
				netNotifyMailData(mMsg);
				break;
				
			case 16370:
				netNotifyMailItem(mMsg);
				break;
				
			case 16372:
				netNotifyMountDesp(mMsg);
				break;
				
			case 16373:
				netNotifyMountChange(mMsg);
				break;
				
			case 16374:
				netNotifyActivatedMount(mMsg);
				break;
				
			case 16377:
				netNotifyInfoMountChange(mMsg);
				break;
				
			case 16376:
				netNotifyOperatorMount(mMsg);
				break;
				
			case 16379:
				netNotifyMountExpChange(mMsg);
				break;
				
			case 13505:
				netNotifyEquipWindow(mMsg);
				break;
				
			case 13498:
				netNotifyWashAdd(mMsg);
				break;
				
			case 13510:
				netNotifyTargetEquipWindow(mMsg);
				break;
				
			case 13506:
				netNotifyEquipData(mMsg);
				break;
				
			case 13424:
				netNotifyTreasuresList(mMsg);
				break;
				
			case 13496:
				netNotifyAchCount(mMsg);
				break;
				
			case 13494:
				netAchListRes(mMsg);
				break;
				
			case 16382:
				netNotifyNPCNameChange(mMsg);
				break;
				
			case 13489:
				netNotifyVipChange(mMsg);
				break;
				
			case 16386:
			{
				netNotifySkillDesp(mMsg);
			}
				break;
				
			case 13473:
				netNotifyRearmResutl(mMsg);
				break;
				
			case 13474:
			{
				Dictionary<object,object> obj = new Dictionary<object,object>();
				// Only the confirmation type is read and forwarded.
				obj.Add ("type",mMsg.readInt());
				InterClientEvent.Call_NOTIFY_REARM_FINISHED_CONFIRM(obj);
			}
				break;
				
			case 16334:
			{
				int size=mMsg.readInt();
				// Each entry is three integers: id, type and level. Only ids not yet present in
				// the static InterItemDef.shenqi table are added, so a repeated id keeps its first
				// type and level.
				for(int a=0;a<size;a++){
					int sid=mMsg.readInt();
					int stype=mMsg.readInt();
					int slevel=mMsg.readInt();
					if(!InterItemDef.shenqi.ContainsKey(sid)){
						Dictionary<string,int> itemes=new Dictionary<string, int>();
						itemes.Add("id",sid);
						itemes.Add("type",stype);
						itemes.Add("level",slevel);
						InterItemDef.shenqi.Add(sid,itemes);
					}
				}
			}
				break;
				
			}
			
			// Recorded after every message, including ids that no case handles.
			mLastCommand = msgid;
		}
	}
}
