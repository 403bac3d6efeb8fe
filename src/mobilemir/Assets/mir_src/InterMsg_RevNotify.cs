/*
 * Message handlers for the client: each reads its message's fields from the ByteArray in wire
 * order, packs them into a payload, sometimes updates shared client state, and raises the matching
 * InterClientEvent. Reads must follow the server's field order exactly, because ByteArray has one
 * position and any mismatch shifts every later field or throws at the end of the body. Strings
 * come through readString, a two-byte length followed by that many UTF-8 bytes. State updates
 * touch mMap.mGhosts under a lock on that dictionary, plus the main character, its item table, the
 * chat history and the guild list.
 */
using System;
using System.Collections.Generic;

/*
 *ParseMsg 调用的各条消息的处理
 *
 */

namespace InterMsg
{
	public partial class InterClient {
		// Map and ghosts

		private void netNotifyMapMeet(ByteArray msg)
		{
			// The srcid read first becomes the map key in decimal string form. An existing ghost
			// is reused, so fields this message does not carry, such as guild or wing, keep their
			// old values.
			UInt32 srcid = msg.readUnsignedInt();
			InterGhost aGhost;
			lock (mMap.mGhosts)
			{
				if (!mMap.mGhosts.ContainsKey(srcid.ToString()))
				{
					mMap.mGhosts[srcid.ToString()] = new InterGhost();
				}
				aGhost = mMap.mGhosts[srcid.ToString()];
				aGhost.mID = srcid;
				// Fields are written inside the lock, so a reader that also locks mGhosts and
				// looks this ghost up sees it only after all fields are set. The name string sits
				// between ints, so skipping it would misread everything after it.
				aGhost.mType = msg.readInt();
				aGhost.mName = readString(msg);
				aGhost.mX = msg.readInt();
				aGhost.mY = msg.readInt();
				aGhost.mDir = msg.readInt();
				aGhost.mCloth = msg.readInt();
				aGhost.mWeapon = msg.readInt();
				aGhost.mHair = msg.readInt();
				aGhost.mHp = msg.readInt();
				aGhost.mMaxHp = msg.readInt();
				aGhost.mLevel = msg.readInt();
			}
			// Raised after the lock is released, with the stored ghost itself as the payload.
			InterClientEvent.Call_NOTIFY_MAP_MEET(aGhost);
		}

		private void netNotifyPlayerChange(ByteArray msg)
		{
			Dictionary<object,object> obj = new Dictionary<object, object>();
			// srcid is boxed as UInt32; ToString gives the same decimal key the meet handler used.
			obj.Add("srcid", msg.readUnsignedInt());
			obj.Add("cloth", msg.readInt());
			obj.Add("weapon", msg.readInt());
			obj.Add("hair", msg.readInt());
			obj.Add("wing", msg.readInt());
			lock (mMap.mGhosts)
			{
				// Unknown ids are only reported, never added to the map.
				if (mMap.mGhosts.ContainsKey(obj["srcid"].ToString()))
				{
					InterGhost aGhost = mMap.mGhosts[obj["srcid"].ToString()];
					// Each unboxing cast must name the exact boxed type. These values were boxed
					// as int, while casting the boxed UInt32 srcid to int would throw
					// InvalidCastException, which is why srcid is only ever passed through
					// ToString.
					aGhost.mCloth = (int)obj["cloth"];
					aGhost.mWeapon = (int)obj["weapon"];
					aGhost.mHair = (int)obj["hair"];
					aGhost.mWing = (int)obj["wing"];
				}
			}
			InterClientEvent.Call_NOTIFY_PLAYER_CHANGE(obj);
		}

		private void netNotifyNPCNameChange(ByteArray msg)
		{
			Dictionary<object,object> obj = new Dictionary<object, object>();
			obj.Add("srcid", msg.readUnsignedInt());
			obj.Add("name", readString(msg));
			lock (mMap.mGhosts)
			{
				if (mMap.mGhosts.ContainsKey(obj["srcid"].ToString()))
				{
					// Only a ghost already on the map is renamed; the event fires either way.
					mMap.mGhosts[obj["srcid"].ToString()].mName = (String)obj["name"];
				}
			}
			InterClientEvent.Call_NOTIFY_NPC_NAME_CHANGE(obj);
		}

		private void netNotifyMainPlayerLocalPosition(ByteArray msg)
		{
			Dictionary<object,object> obj = new Dictionary<object, object>();
			obj.Add("x", msg.readInt());
			obj.Add("y", msg.readInt());
			// The position goes into the main character's inherited mX and mY before subscribers
			// see the event.
			mMainCharacter.mX = (int)obj["x"];
			mMainCharacter.mY = (int)obj["y"];
			InterClientEvent.Call_NOTIFY_MAIN_PLAYER_LOCAL_POSITION(obj);
		}

		private void netNotifyMiniMapConn(ByteArray msg)
		{
			Dictionary<object,object> obj = new Dictionary<object, object>();
			// Wire order is two strings, then two ints: map id, destination name, x, y.
			obj.Add("map_id", readString(msg));
			obj.Add("des_name", readString(msg));
			obj.Add("x", msg.readInt());
			obj.Add("y", msg.readInt());
			InterClientEvent.Call_NOTIFY_MINI_MAP_CONN(obj);
		}

		private void netNotifyMapOption(ByteArray msg)
		{
			Dictionary<object,object> obj = new Dictionary<object, object>();
			obj.Add("map_id", readString(msg));
			obj.Add("option", msg.readInt());
			InterClientEvent.Call_NOTIFY_MAP_OPTION(obj);
		}

		private void netNotifyMapItemOwner(ByteArray msg)
		{
			Dictionary<object,object> obj = new Dictionary<object, object>();
			// The owner, add-info, model, PK, status and mount notices only report; none of them
			// changes a ghost.
			obj.Add("srcid", msg.readUnsignedInt());
			obj.Add("owner", readString(msg));
			InterClientEvent.Call_NOTIFY_MAP_ITEM_OWNER(obj);
		}

		private void netNotifyMonsterAddInfo(ByteArray msg)
		{
			Dictionary<object,object> obj = new Dictionary<object, object>();
			obj.Add("srcid", msg.readUnsignedInt());
			obj.Add("level", msg.readInt());
			// Here the level int comes before the owner string, while the slave notice below reads
			// its string first; each message's order is fixed.
			obj.Add("owner", readString(msg));
			InterClientEvent.Call_NOTIFY_MONSTER_ADD_INFO(obj);
		}

		private void netNotifySlaveAddInfo(ByteArray msg)
		{
			Dictionary<object,object> obj = new Dictionary<object, object>();
			obj.Add("srcid", msg.readUnsignedInt());
			obj.Add("master", readString(msg));
			obj.Add("level", msg.readInt());
			InterClientEvent.Call_NOTIFY_SLAVE_ADD_INFO(obj);
		}

		private void netNotifyPlayerAddInfo(ByteArray msg)
		{
			Dictionary<object,object> obj = new Dictionary<object, object>();
			obj.Add("srcid", msg.readUnsignedInt());
			obj.Add("vip", msg.readInt());
			obj.Add("rebornlevel", msg.readInt());
			InterClientEvent.Call_NOTIFY_PLAYER_ADD_INFO(obj);
		}

		private void netNotifySetModel(ByteArray msg)
		{
			Dictionary<object,object> obj = new Dictionary<object, object>();
			obj.Add("srcid", msg.readUnsignedInt());
			obj.Add("model", msg.readInt());
			InterClientEvent.Call_NOTIFY_SET_MODEL(obj);
		}

		private void netNotifyPKStateChange(ByteArray msg)
		{
			Dictionary<object,object> obj = new Dictionary<object, object>();
			obj.Add("srcid", msg.readUnsignedInt());
			obj.Add("pk_state", msg.readInt());
			InterClientEvent.Call_NOTIFY_PK_STATE_CHANGE(obj);
		}

		private void netNotifyStatusChange(ByteArray msg)
		{
			Dictionary<object,object> obj = new Dictionary<object, object>();
			obj.Add("srcid", msg.readUnsignedInt());
			obj.Add("status", msg.readInt());
			obj.Add("time", msg.readInt());
			InterClientEvent.Call_NOTIFY_STATUS_CHANGE(obj);
		}

		private void netNotifyMountChange(ByteArray msg)
		{
			Dictionary<object,object> obj = new Dictionary<object, object>();
			obj.Add("srcid", msg.readUnsignedInt());
			obj.Add("mount_id", msg.readInt());
			InterClientEvent.Call_NOTIFY_MOUNT_CHANGE(obj);
		}

		// Movement

		private void netNotifyFindRoadGoto(ByteArray msg)
		{
			Dictionary<object,object> obj = new Dictionary<object, object>();
			obj.Add("map_id", readString(msg));
			obj.Add("x", msg.readInt());
			obj.Add("y", msg.readInt());
			InterClientEvent.Call_NOTIFY_FIND_ROAD_GOTO(obj);
		}

		private void netNotifyGotoEnd(ByteArray msg)
		{
			// Payload is one int read from the body.
			InterClientEvent.Call_NOTIFY_GOTO_END(msg.readInt());
		}

		private void netNotifyFreeDirectFly(ByteArray msg)
		{
			InterClientEvent.Call_NOTIFY_FREE_DIRECT_FLY(msg.readInt());
		}

		// Chat

		private void netResMapChat(ByteArray msg)
		{
			// Each chat result handler reads one int and passes it on unchanged.
			InterClientEvent.Call_MAP_CHAT_RES(msg.readInt());
		}

		private void netResPrivateChat(ByteArray msg)
		{
			InterClientEvent.Call_PRIVATE_CHAT_RES(msg.readInt());
		}

		private void netResGroupChat(ByteArray msg)
		{
			InterClientEvent.Call_GROUP_CHAT_RES(msg.readInt());
		}

		private void netResGuildChat(ByteArray msg)
		{
			InterClientEvent.Call_GUILD_CHAT_RES(msg.readInt());
		}

		private void netResWorldChat(ByteArray msg)
		{
			InterClientEvent.Call_WORLD_CHAT_RES(msg.readInt());
		}

		private void netResHornChat(ByteArray msg)
		{
			InterClientEvent.Call_HORN_CHAT_RES(msg.readInt());
		}

		private void netResNormalChat(ByteArray msg)
		{
			InterClientEvent.Call_NORMAL_CHAT_RES(msg.readInt());
		}

		private void netNotifyGroupChat(ByteArray msg)
		{
			Dictionary<object,object> obj = new Dictionary<object, object>();
			obj.Add("name", readString(msg));
			obj.Add("vipflag", msg.readInt());
			obj.Add("msg", readString(msg));
			obj.Add("type", PromptString.cChatGroup);
			// The entry is added to history before the event and trimmed after it, so subscribers
			// can see up to 1001 entries; from then on each new entry drops the oldest one.
			mChatHistroy.Add(obj);
			InterClientEvent.Call_NOTIFY_GROUP_CHAT(obj);
			if (mChatHistroy.Count > 1000)
			{
				// Index 0 holds the oldest entry.
				mChatHistroy.RemoveRange(0, 1);
			}
		}

		private void netNotifyNormalChat(ByteArray msg)
		{
			Dictionary<object,object> obj = new Dictionary<object, object>();
			obj.Add("srcid", msg.readUnsignedInt());
			obj.Add("name", readString(msg));
			obj.Add("vipflag", msg.readInt());
			obj.Add("msg", readString(msg));
			// Normal chat shares the history and its 1000-entry cap with group chat; the monster,
			// item and player talk handlers below keep no history.
			obj.Add("type", PromptString.cChatNormal);
			mChatHistroy.Add(obj);
			InterClientEvent.Call_NOTIFY_NORMAL_CHAT(obj);
			if (mChatHistroy.Count > 1000)
			{
				mChatHistroy.RemoveRange(0, 1);
			}
		}

		private void netNotifyMonsterChat(ByteArray msg)
		{
			Dictionary<object,object> obj = new Dictionary<object, object>();
			obj.Add("srcid", msg.readUnsignedInt());
			obj.Add("msg", readString(msg));
			InterClientEvent.Call_NOTIFY_MONSTER_CHAT(obj);
		}

		private void netNotifyItemTalk(ByteArray msg)
		{
			Dictionary<object,object> obj = new Dictionary<object, object>();
			obj.Add("name", readString(msg));
			obj.Add("msg", readString(msg));
			InterClientEvent.Call_NOTIFY_ITEM_TALK(obj);
		}

		private void netNotifyPlayerTalk(ByteArray msg)
		{
			Dictionary<object,object> obj = new Dictionary<object, object>();
			obj.Add("srcid", msg.readUnsignedInt());
			obj.Add("msg", readString(msg));
			InterClientEvent.Call_NOTIFY_PLAYER_TALK(obj);
		}

		private void netNotifyBlackBoard(ByteArray msg)
		{
			Dictionary<object,object> obj = new Dictionary<object, object>();
			// The flags int comes before the text.
			obj.Add("flags", msg.readInt());
			obj.Add("msg", readString(msg));
			InterClientEvent.Call_NOTIFY_BLACK_BOARD(obj);
		}

		// Combat

		private void netResUseSkill(ByteArray msg)
		{
			Dictionary<object,object> obj = new Dictionary<object, object>();
			// The result code comes before the skill type.
			obj.Add("result", msg.readInt());
			obj.Add("skill_type", msg.readInt());
			InterClientEvent.Call_USE_SKILL_RES(obj);
		}

		private void netNotifyUseSkillEx(ByteArray msg)
		{
			Dictionary<object,object> obj = new Dictionary<object, object>();
			obj.Add("srcid", msg.readUnsignedInt());
			obj.Add("skill_type", msg.readInt());
			obj.Add("paramX", msg.readInt());
			obj.Add("paramY", msg.readInt());
			// paramID is read unsigned, like srcid.
			obj.Add("paramID", msg.readUnsignedInt());
			InterClientEvent.Call_NOTIFY_USE_SKILL_EX(obj);
		}

		private void netNotifyPlayEffect(ByteArray msg)
		{
			Dictionary<object,object> obj = new Dictionary<object, object>();
			obj.Add("srcid", msg.readUnsignedInt());
			obj.Add("effect", msg.readInt());
			obj.Add("x", msg.readInt());
			obj.Add("y", msg.readInt());
			InterClientEvent.Call_NOTIFY_PLAY_EFFECT(obj);
		}

		private void netNotifyFreeReliveLevel(ByteArray msg)
		{
			InterClientEvent.Call_NOTIFY_FREE_RELIVE_LEVEL(msg.readInt());
		}

		private void netNotifyAutoFight(ByteArray msg)
		{
			InterClientEvent.Call_NOTIFY_AUTO_FIGHT(msg.readInt());
		}

		private void netNotifyWarInfo(ByteArray msg)
		{
			Dictionary<object,object> obj = new Dictionary<object, object>();
			obj.Add("guild_name", readString(msg));
			obj.Add("state", msg.readInt());
			InterClientEvent.Call_NOTIFY_WAR_INFO(obj);
		}

		// Login and session

		private void netNotifySessionClosed(ByteArray msg)
		{
			Dictionary<object,object> obj = new Dictionary<object, object>();
			// Reason then text; the handler only reports and leaves the socket open.
			obj.Add("reason", msg.readInt());
			obj.Add("msg", readString(msg));
			InterClientEvent.Call_NOTIFY_SESSION_CLOSED(obj);
		}

		private void netNotifyChinaLimitLv(ByteArray msg)
		{
			InterClientEvent.Call_NOTIFY_CHINA_LIMIT_LV(msg.readInt());
		}

		private void netResUpdateTicket(ByteArray msg)
		{
			Dictionary<object,object> obj = new Dictionary<object, object>();
			obj.Add("result", msg.readInt());
			// Result int then ticket string.
			obj.Add("ticket", readString(msg));
			InterClientEvent.Call_UPDATE_TICKET_RES(obj);
		}

		// Main character

		private void netNotifyVipInfo(ByteArray msg)
		{
			Dictionary<object,object> obj = new Dictionary<object, object>();
			obj.Add("vip", msg.readInt());
			obj.Add("vcoin_accu", msg.readInt());
			// Stored on the main character before subscribers run.
			mMainCharacter.mVip = (int)obj["vip"];
			mMainCharacter.mVcoinAccu = (int)obj["vcoin_accu"];
			InterClientEvent.Call_NOTIFY_VIP_INFO(obj);
		}

		private void netNotifyVipDrawStatus(ByteArray msg)
		{
			// Stored first, and the stored value becomes the payload.
			mMainCharacter.mVipDraw = msg.readInt();
			InterClientEvent.Call_NOTIFY_VIP_DRAW_STATUS(mMainCharacter.mVipDraw);
		}

		private void netNotifyIfVip(ByteArray msg)
		{
			InterClientEvent.Call_NOTIFY_IF_VIP(msg.readInt());
		}

		private void netNotifyHaveNoVipProps(ByteArray msg)
		{
			InterClientEvent.Call_NOTIFY_HAVE_NO_VIP_PROPS(msg.readInt());
		}

		private void netNotifyVipChange(ByteArray msg)
		{
			Dictionary<object,object> obj = new Dictionary<object, object>();
			// Unlike netNotifyVipInfo, this leaves mMainCharacter untouched whatever srcid is
			// given.
			obj.Add("srcid", msg.readUnsignedInt());
			obj.Add("vip", msg.readInt());
			InterClientEvent.Call_NOTIFY_VIP_CHANGE(obj);
		}

		private void netNotifyOfflineExpInfo(ByteArray msg)
		{
			Dictionary<object,object> obj = new Dictionary<object, object>();
			obj.Add("time", msg.readInt());
			obj.Add("exp", msg.readInt());
			InterClientEvent.Call_NOTIFY_OFFLINE_EXP_INFO(obj);
		}

		private void netNotifyProsperityChange(ByteArray msg)
		{
			InterClientEvent.Call_NOTIFY_PROSPERITY_CHANGE(msg.readInt());
		}

		private void netNotifyGameParam(ByteArray msg)
		{
			Dictionary<object,object> obj = new Dictionary<object, object>();
			obj.Add("param", msg.readInt());
			obj.Add("value", msg.readInt());
			InterClientEvent.Call_NOTIFY_GAME_PARAM(obj);
		}

		// Skills and hunt life

		private void netNotifySkillDesp(ByteArray msg)
		{
			Dictionary<object,object> obj = new Dictionary<object, object>();
			// Id, name, then description; mSkillDesp is not written here.
			obj.Add("skill_id", msg.readInt());
			obj.Add("name", readString(msg));
			obj.Add("desp", readString(msg));
			InterClientEvent.Call_NOTIFY_SKILL_DESP(obj);
		}

		private void netResGetHuntLifeInfo(ByteArray msg)
		{
			Dictionary<object,object> obj = new Dictionary<object, object>();
			// Two ints: huntlifeid, then level.
			obj.Add("huntlifeid", msg.readInt());
			obj.Add("level", msg.readInt());
			InterClientEvent.Call_GET_HUNT_LIFE_INFO_RES(obj);
		}

		// Items and equipment

		private void netNotifyItemChange(ByteArray msg)
		{
			Dictionary<object,object> obj = new Dictionary<object, object>();
			// Wire order is pos, type_id, number, flags.
			obj.Add("pos", msg.readInt());
			obj.Add("type_id", msg.readInt());
			obj.Add("number", msg.readInt());
			obj.Add("flags", msg.readInt());
			lock (mMainCharacter.mItems)
			{
				// Boxed pos keys compare by value, so a second change for pos 5 replaces the
				// first. The stored dictionary and the event payload are the same object.
				mMainCharacter.mItems[obj["pos"]] = obj;
			}
			InterClientEvent.Call_NOTIFY_ITEM_CHANGE(obj);
		}

		private void netNotifyItemDesp(ByteArray msg)
		{
			Dictionary<object,object> obj = new Dictionary<object, object>();
			obj.Add("type_id", msg.readInt());
			obj.Add("name", readString(msg));
			obj.Add("desp", readString(msg));
			InterClientEvent.Call_NOTIFY_ITEM_DESP(obj);
		}

		private void netNotifyItemPlusDesp(ByteArray msg)
		{
			Dictionary<object,object> obj = new Dictionary<object, object>();
			obj.Add("type_id", msg.readInt());
			obj.Add("desp", readString(msg));
			InterClientEvent.Call_NOTIFY_ITEM_PLUS_DESP(obj);
		}

		private void netNotifyInfoItemChange(ByteArray msg)
		{
			Dictionary<object,object> obj = new Dictionary<object, object>();
			// Describes another ghost's item slot, so mItems is left untouched.
			obj.Add("srcid", msg.readUnsignedInt());
			obj.Add("pos", msg.readInt());
			obj.Add("type_id", msg.readInt());
			InterClientEvent.Call_NOTIFY_INFO_ITEM_CHANGE(obj);
		}

		private void netNotifySlotAdd(ByteArray msg)
		{
			InterClientEvent.Call_NOTIFY_SLOT_ADD(msg.readInt());
		}

		private void netResInfoItemExchange(ByteArray msg)
		{
			Dictionary<object,object> obj = new Dictionary<object, object>();
			// Three ints: item, required item, required count.
			obj.Add("type_id", msg.readInt());
			obj.Add("need_type_id", msg.readInt());
			obj.Add("need_number", msg.readInt());
			InterClientEvent.Call_INFO_ITEM_EXCHANGE_RES(obj);
		}

		private void netResItemExchange(ByteArray msg)
		{
			// The item result handlers each forward one int result code.
			InterClientEvent.Call_ITEM_EXCHANGE_RES(msg.readInt());
		}

		private void netResProtectItem(ByteArray msg)
		{
			InterClientEvent.Call_PROTECT_ITEM_RES(msg.readInt());
		}

		private void netResMergeSteel(ByteArray msg)
		{
			InterClientEvent.Call_MERGE_STEEL_RES(msg.readInt());
		}

		private void netResUpgradeEquip(ByteArray msg)
		{
			InterClientEvent.Call_UPGRADE_EQUIP_RES(msg.readInt());
		}

		private void netResExchangeUpgrade(ByteArray msg)
		{
			InterClientEvent.Call_EXCHANGE_UPGRADE_RES(msg.readInt());
		}

		private void netResReRandAdd(ByteArray msg)
		{
			InterClientEvent.Call_RE_RAND_ADD_RES(msg.readInt());
		}

		private void netResClean(ByteArray msg)
		{
			InterClientEvent.Call_CLEAN_RES(msg.readInt());
		}

		private void netResGemStoneFusion(ByteArray msg)
		{
			InterClientEvent.Call_GEM_STONE_FUSION_RES(msg.readInt());
		}

		private void netResGemStoneInlay(ByteArray msg)
		{
			InterClientEvent.Call_GEM_STONE_INLAY_RES(msg.readInt());
		}

		private void netResUpgradeNoGold(ByteArray msg)
		{
			InterClientEvent.Call_UPGRADE_NO_GOLD_RES(msg.readInt());
		}

		private void netNotifyGemFusionInfo(ByteArray msg)
		{
			Dictionary<object,object> obj = new Dictionary<object, object>();
			// Three ints: type_id, need, prob.
			obj.Add("type_id", msg.readInt());
			obj.Add("need", msg.readInt());
			obj.Add("prob", msg.readInt());
			InterClientEvent.Call_NOTIFY_GEM_FUSION_INFO(obj);
		}

		private void netNotifyItemStrongInfo(ByteArray msg)
		{
			Dictionary<object,object> obj = new Dictionary<object, object>();
			obj.Add("pos", msg.readInt());
			obj.Add("level", msg.readInt());
			InterClientEvent.Call_NOTIFY_ITEM_STRONG_INFO(obj);
		}

		private void netNotifyStrengthenParam(ByteArray msg)
		{
			Dictionary<object,object> obj = new Dictionary<object, object>();
			// Four ints: pos, level, money, prob.
			obj.Add("pos", msg.readInt());
			obj.Add("level", msg.readInt());
			obj.Add("money", msg.readInt());
			obj.Add("prob", msg.readInt());
			InterClientEvent.Call_NOTIFY_STRENGTHEN_PARAM(obj);
		}

		private void netNotifyFastStrengthen(ByteArray msg)
		{
			Dictionary<object,object> obj = new Dictionary<object, object>();
			// Result then level.
			obj.Add("result", msg.readInt());
			obj.Add("level", msg.readInt());
			InterClientEvent.Call_NOTIFY_FAST_STRENGTHEN(obj);
		}

		private void netNotifyRearmResutl(ByteArray msg)
		{
			// Single int result.
			InterClientEvent.Call_NOTIFY_REARM_RESUTL(msg.readInt());
		}

		private void netNotifyWashAdd(ByteArray msg)
		{
			Dictionary<object,object> obj = new Dictionary<object, object>();
			// Three ints: pos, attr, value.
			obj.Add("pos", msg.readInt());
			obj.Add("attr", msg.readInt());
			obj.Add("value", msg.readInt());
			InterClientEvent.Call_NOTIFY_WASH_ADD(obj);
		}

		private void netNotifyEquipWindow(ByteArray msg)
		{
			InterClientEvent.Call_NOTIFY_EQUIP_WINDOW(msg.readInt());
		}

		private void netNotifyTargetEquipWindow(ByteArray msg)
		{
			Dictionary<object,object> obj = new Dictionary<object, object>();
			// Name string, then window id.
			obj.Add("name", readString(msg));
			obj.Add("windowid", msg.readInt());
			InterClientEvent.Call_NOTIFY_TARGET_EQUIP_WINDOW(obj);
		}

		private void netNotifyEquipData(ByteArray msg)
		{
			Dictionary<object,object> obj = new Dictionary<object, object>();
			// Three ints: pos, type_id, level.
			obj.Add("pos", msg.readInt());
			obj.Add("type_id", msg.readInt());
			obj.Add("level", msg.readInt());
			InterClientEvent.Call_NOTIFY_EQUIP_DATA(obj);
		}

		private void netNotifyGuiShowMergeEquip(ByteArray msg)
		{
			InterClientEvent.Call_NOTIFY_GUI_SHOW_MERGE_EQUIP(msg.readInt());
		}

		private void netResInfoPlayer(ByteArray msg)
		{
			Dictionary<object,object> obj = new Dictionary<object, object>();
			// The name string comes first, then five ints.
			obj.Add("name", readString(msg));
			obj.Add("level", msg.readInt());
			obj.Add("job", msg.readInt());
			obj.Add("gender", msg.readInt());
			obj.Add("cloth", msg.readInt());
			obj.Add("weapon", msg.readInt());
			InterClientEvent.Call_INFO_PLAYER_RES(obj);
		}

		// NPC and shops

		private void netNotifyListTalkList(ByteArray msg)
		{
			List<string> titles = new List<string>();
			Dictionary<object,object> obj = new Dictionary<object, object>();
			// Order is srcid, a count, then that many strings. A count of 0 or less leaves data
			// empty, and the count stays in the payload as "num".
			obj.Add("srcid", msg.readUnsignedInt());
			obj.Add("num", msg.readInt());
			for (int i = 0; i < (int)obj["num"]; i++)
			{
				titles.Add(readString(msg));
			}
			obj.Add("data", titles);
			InterClientEvent.Call_NOTIFY_LIST_TALK_LIST(obj);
		}

		private void netNotifyListTalkContent(ByteArray msg)
		{
			Dictionary<object,object> obj = new Dictionary<object, object>();
			obj.Add("talkid", msg.readInt());
			obj.Add("msg", readString(msg));
			InterClientEvent.Call_NOTIFY_LIST_TALK_CONTENT(obj);
		}

		private void netNotifyListTalkTitle(ByteArray msg)
		{
			Dictionary<object,object> obj = new Dictionary<object, object>();
			obj.Add("srcid", msg.readUnsignedInt());
			obj.Add("title", readString(msg));
			InterClientEvent.Call_NOTIFY_LIST_TALK_TITLE(obj);
		}

		private void netNotifyGuildShop(ByteArray msg)
		{
			List<InterGoods> goods = new List<InterGoods>();
			Dictionary<object,object> obj = new Dictionary<object, object>();
			// Each goods record is seven ints in field order, so a count of 3 consumes 4 + 3 × 28
			// = 88 bytes.
			obj.Add("num", msg.readInt());
			for (int i = 0; i < (int)obj["num"]; i++)
			{
				InterGoods aGood = new InterGoods();
				aGood.pos = msg.readInt();
				aGood.good_id = msg.readInt();
				aGood.type_id = msg.readInt();
				aGood.number = msg.readInt();
				aGood.price_type = msg.readInt();
				aGood.price = msg.readInt();
				aGood.oldprice = msg.readInt();
				goods.Add(aGood);
			}
			obj.Add("data", goods);
			InterClientEvent.Call_NOTIFY_GUILD_SHOP(obj);
		}

		private void netNotifyRefreshGuildShop()
		{
			// No body is read, and the payload is null.
			InterClientEvent.Call_NOTIFY_REFRESH_GUILD_SHOP(null);
		}

		private void netNotifyGuildShop_Update(ByteArray msg)
		{
			Dictionary<object,object> obj = new Dictionary<object, object>();
			// Pos, then remaining number.
			obj.Add("pos", msg.readInt());
			obj.Add("number", msg.readInt());
			InterClientEvent.Call_NOTIFY_GUILD_SHOP_UPDATE(obj);
		}

		// Guild

		private void netNotifyGuildCondition(ByteArray msg)
		{
			// Two ints: level, then money.
			Dictionary<object,object> obj = new Dictionary<object, object>();
			obj.Add("level", msg.readInt());
			obj.Add("money", msg.readInt());
			InterClientEvent.Call_NOTIFY_GUILD_CONDITION(obj);
		}

		private void netNotifyGuildLevel(ByteArray msg)
		{
			Dictionary<object,object> obj = new Dictionary<object, object>();
			obj.Add("name", readString(msg));
			obj.Add("level", msg.readInt());
			// The level is stored only for a guild already in mGuildList under this exact name;
			// the event fires either way.
			if (mGuildList.ContainsKey((String)obj["name"]))
			{
				mGuildList[(String)obj["name"]].mLevel = (int)obj["level"];
			}
			InterClientEvent.Call_NOTIFY_GUILD_LEVEL(obj);
		}

		// Group and team

		private void netNotifyJoinGroupToLeader(ByteArray msg)
		{
			Dictionary<object,object> obj = new Dictionary<object, object>();
			// Name string, then level and job.
			obj.Add("name", readString(msg));
			obj.Add("level", msg.readInt());
			obj.Add("job", msg.readInt());
			InterClientEvent.Call_NOTIFY_JOIN_GROUP_TO_LEADER(obj);
		}

		private void netNotifyInviteGroupToMember(ByteArray msg)
		{
			Dictionary<object,object> obj = new Dictionary<object, object>();
			// Group id, then leader name.
			obj.Add("group_id", msg.readInt());
			obj.Add("leader", readString(msg));
			InterClientEvent.Call_NOTIFY_INVITE_GROUP_TO_MEMBER(obj);
		}

		private void netNotifyGroupOneWorld(ByteArray msg)
		{
			Dictionary<object,object> obj = new Dictionary<object, object>();
			obj.Add("group_id", msg.readInt());
			// Group id, leader, then message.
			obj.Add("leader", readString(msg));
			obj.Add("msg", readString(msg));
			InterClientEvent.Call_NOTIFY_GROUP_ONE_WORLD(obj);
		}

		private void netNotifyTeamInfo(ByteArray msg)
		{
			Dictionary<object,object> obj = new Dictionary<object, object>();
			// Team id, then name.
			obj.Add("team_id", msg.readInt());
			obj.Add("name", readString(msg));
			InterClientEvent.Call_NOTIFY_TEAM_INFO(obj);
		}

		// Trade and consignment

		private void netNotifyTradeInvite(ByteArray msg)
		{
			// Payload is the bare string.
			InterClientEvent.Call_NOTIFY_TRADE_INVITE(readString(msg));
		}

		private void netNotifyTradeInfo(ByteArray msg)
		{
			Dictionary<object,object> obj = new Dictionary<object, object>();
			// Name string, then state, game money and vcoin.
			obj.Add("name", readString(msg));
			obj.Add("state", msg.readInt());
			obj.Add("game_money", msg.readInt());
			obj.Add("vcoin", msg.readInt());
			InterClientEvent.Call_NOTIFY_TRADE_INFO(obj);
		}

		private void netNotifyTradeItemChange(ByteArray msg)
		{
			Dictionary<object,object> obj = new Dictionary<object, object>();
			// Four ints: side, pos, type_id, number.
			obj.Add("side", msg.readInt());
			obj.Add("pos", msg.readInt());
			obj.Add("type_id", msg.readInt());
			obj.Add("number", msg.readInt());
			InterClientEvent.Call_NOTIFY_TRADE_ITEM_CHANGE(obj);
		}

		private void netNotifyConsignItemChange(ByteArray msg)
		{
			Dictionary<object,object> obj = new Dictionary<object, object>();
			// Four ints: pos, type_id, number, price.
			obj.Add("pos", msg.readInt());
			obj.Add("type_id", msg.readInt());
			obj.Add("number", msg.readInt());
			obj.Add("price", msg.readInt());
			InterClientEvent.Call_NOTIFY_CONSIGN_ITEM_CHANGE(obj);
		}

		private void netResGetConsignBuyInfo(ByteArray msg)
		{
			// Each entry is four ints followed by the seller string, so entries vary in byte
			// length and must be read one after another.
			List<Dictionary<object,object>> entries = new List<Dictionary<object, object>>();
			Dictionary<object,object> obj = new Dictionary<object, object>();
			obj.Add("num", msg.readInt());
			for (int i = 0; i < (int)obj["num"]; i++)
			{
				Dictionary<object,object> entry = new Dictionary<object, object>();
				entry.Add("id", msg.readInt());
				entry.Add("type_id", msg.readInt());
				entry.Add("number", msg.readInt());
				entry.Add("price", msg.readInt());
				entry.Add("seller", readString(msg));
				entries.Add(entry);
			}
			obj.Add("data", entries);
			InterClientEvent.Call_GET_CONSIGN_BUY_INFO_RES(obj);
		}

		private void netResConsignSellStatusChange(ByteArray msg)
		{
			Dictionary<object,object> obj = new Dictionary<object, object>();
			// Id, then status.
			obj.Add("id", msg.readInt());
			obj.Add("status", msg.readInt());
			InterClientEvent.Call_CONSIGN_SELL_STATUS_CHANGE_RES(obj);
		}

		// Friends and mail

		private void netNotifyFriendChange(ByteArray msg)
		{
			Dictionary<object,object> obj = new Dictionary<object, object>();
			// Name string, then four ints: title, online, level, job.
			obj.Add("name", readString(msg));
			obj.Add("title", msg.readInt());
			obj.Add("online", msg.readInt());
			obj.Add("level", msg.readInt());
			obj.Add("job", msg.readInt());
			InterClientEvent.Call_NOTIFY_FRIEND_CHANGE(obj);
		}

		private void netNotifyFriendFresh(ByteArray msg)
		{
			Dictionary<object,object> obj = new Dictionary<object, object>();
			// Name, then online flag.
			obj.Add("name", readString(msg));
			obj.Add("online", msg.readInt());
			InterClientEvent.Call_NOTIFY_FRIEND_FRESH(obj);
		}

		private void netNotifyNewMail(ByteArray msg)
		{
			// Single int.
			InterClientEvent.Call_NOTIFY_NEW_MAIL(msg.readInt());
		}

		private void netNotifyDeleteMessages(ByteArray msg)
		{
			InterClientEvent.Call_NOTIFY_DELETE_MESSAGES(msg.readInt());
		}

		private void netNotifyMail(ByteArray msg)
		{
			Dictionary<object,object> obj = new Dictionary<object, object>();
			// Mail id, title, then state.
			obj.Add("mail_id", msg.readInt());
			obj.Add("title", readString(msg));
			obj.Add("state", msg.readInt());
			InterClientEvent.Call_NOTIFY_MAIL(obj);
		}

		private void netNotifyMailTitle(ByteArray msg)
		{
			Dictionary<object,object> obj = new Dictionary<object, object>();
			obj.Add("mail_id", msg.readInt());
			// Mail id, title, then sender.
			obj.Add("title", readString(msg));
			obj.Add("sender", readString(msg));
			InterClientEvent.Call_NOTIFY_MAIL_TITLE(obj);
		}

		private void netNotifyMailData(ByteArray msg)
		{
			Dictionary<object,object> obj = new Dictionary<object, object>();
			// Mail id, then content string.
			obj.Add("mail_id", msg.readInt());
			obj.Add("content", readString(msg));
			InterClientEvent.Call_NOTIFY_MAIL_DATA(obj);
		}

		private void netNotifyMailItem(ByteArray msg)
		{
			Dictionary<object,object> obj = new Dictionary<object, object>();
			// Three ints: mail id, type_id, number.
			obj.Add("mail_id", msg.readInt());
			obj.Add("type_id", msg.readInt());
			obj.Add("number", msg.readInt());
			InterClientEvent.Call_NOTIFY_MAIL_ITEM(obj);
		}

		// Mounts

		private void netNotifyMountDesp(ByteArray msg)
		{
			Dictionary<object,object> obj = new Dictionary<object, object>();
			// Mount id, name, then speed.
			obj.Add("mount_id", msg.readInt());
			obj.Add("name", readString(msg));
			obj.Add("speed", msg.readInt());
			InterClientEvent.Call_NOTIFY_MOUNT_DESP(obj);
		}

		private void netNotifyActivatedMount(ByteArray msg)
		{
			InterClientEvent.Call_NOTIFY_ACTIVATED_MOUNT(msg.readInt());
		}

		private void netNotifyInfoMountChange(ByteArray msg)
		{
			Dictionary<object,object> obj = new Dictionary<object, object>();
			// Mount id, then level.
			obj.Add("mount_id", msg.readInt());
			obj.Add("level", msg.readInt());
			InterClientEvent.Call_NOTIFY_INFO_MOUNT_CHANGE(obj);
		}

		private void netNotifyOperatorMount(ByteArray msg)
		{
			Dictionary<object,object> obj = new Dictionary<object, object>();
			// Result, then mount id.
			obj.Add("result", msg.readInt());
			obj.Add("mount_id", msg.readInt());
			InterClientEvent.Call_NOTIFY_OPERATOR_MOUNT(obj);
		}

		private void netNotifyMountExpChange(ByteArray msg)
		{
			Dictionary<object,object> obj = new Dictionary<object, object>();
			// Mount id, then exp.
			obj.Add("mount_id", msg.readInt());
			obj.Add("exp", msg.readInt());
			InterClientEvent.Call_NOTIFY_MOUNT_EXP_CHANGE(obj);
		}

		// Achievements and activities

		private void netNotifyAchieveDone(ByteArray msg)
		{
			Dictionary<object,object> obj = new Dictionary<object, object>();
			// Id, then name.
			obj.Add("achieve_id", msg.readInt());
			obj.Add("name", readString(msg));
			InterClientEvent.Call_NOTIFY_ACHIEVE_DONE(obj);
		}

		private void netNotifyAchCount(ByteArray msg)
		{
			Dictionary<object,object> obj = new Dictionary<object, object>();
			// Done, then total.
			obj.Add("done", msg.readInt());
			obj.Add("total", msg.readInt());
			InterClientEvent.Call_NOTIFY_ACH_COUNT(obj);
		}

		private void netAchListRes(ByteArray msg)
		{
			List<Dictionary<object,object>> entries = new List<Dictionary<object, object>>();
			Dictionary<object,object> obj = new Dictionary<object, object>();
			// A count, then that many id/state pairs; a count of 2 reads 4 + 2 × 8 = 20 bytes.
			obj.Add("num", msg.readInt());
			for (int i = 0; i < (int)obj["num"]; i++)
			{
				Dictionary<object,object> entry = new Dictionary<object, object>();
				entry.Add("id", msg.readInt());
				entry.Add("state", msg.readInt());
				entries.Add(entry);
			}
			obj.Add("data", entries);
			InterClientEvent.Call_ACH_LIST_RES(obj);
		}

		//num 个 [type_id number] 的列表, 放在 "data" 下
		private Dictionary<object,object> readTypeNumberList(ByteArray msg)
		{
			// Shared by the treasures and gift notices: a count, then that many pairs of ints; a
			// count of 2 reads 4 + 2 × 8 = 20 bytes.
			List<Dictionary<object,object>> entries = new List<Dictionary<object, object>>();
			Dictionary<object,object> obj = new Dictionary<object, object>();
			obj.Add("num", msg.readInt());
			for (int i = 0; i < (int)obj["num"]; i++)
			{
				Dictionary<object,object> entry = new Dictionary<object, object>();
				entry.Add("type_id", msg.readInt());
				entry.Add("number", msg.readInt());
				entries.Add(entry);
			}
			obj.Add("data", entries);
			return obj;
		}

		private void netNotifyTreasuresList(ByteArray msg)
		{
			InterClientEvent.Call_NOTIFY_TREASURES_LIST(readTypeNumberList(msg));
		}

		private void netNotifyShowGiftList(ByteArray msg)
		{
			InterClientEvent.Call_NOTIFY_SHOW_GIFT_LIST(readTypeNumberList(msg));
		}

		private void netResGetChartInfo(ByteArray msg)
		{
			List<Dictionary<object,object>> entries = new List<Dictionary<object, object>>();
			Dictionary<object,object> obj = new Dictionary<object, object>();
			// Type and count come before the entries; each entry is a name string and an int
			// value.
			obj.Add("type", msg.readInt());
			obj.Add("num", msg.readInt());
			for (int i = 0; i < (int)obj["num"]; i++)
			{
				Dictionary<object,object> entry = new Dictionary<object, object>();
				entry.Add("name", readString(msg));
				entry.Add("value", msg.readInt());
				entries.Add(entry);
			}
			obj.Add("data", entries);
			InterClientEvent.Call_GET_CHART_INFO_RES(obj);
		}

		private void netNotifyActivityLevel(ByteArray msg)
		{
			InterClientEvent.Call_NOTIFY_ACTIVITY_LEVEL(msg.readInt());
		}

		private void cNotifyEveryDayWindowid(ByteArray msg)
		{
			// Single int, like the activity level.
			InterClientEvent.Call_NOTIFY_EVERY_DAY_WINDOWID(msg.readInt());
		}

		private void netNotifySignTime(ByteArray msg)
		{
			Dictionary<object,object> obj = new Dictionary<object, object>();
			// Two ints: times, then signed_today.
			obj.Add("times", msg.readInt());
			obj.Add("signed_today", msg.readInt());
			InterClientEvent.Call_NOTIFY_SIGN_TIME(obj);
		}

		private void netNotifyNewFunction(ByteArray msg)
		{
			InterClientEvent.Call_NOTIFY_NEW_FUNCTION(msg.readInt());
		}

		private void netNotifySecretParam(ByteArray msg)
		{
			Dictionary<object,object> obj = new Dictionary<object, object>();
			// Type, then times.
			obj.Add("type", msg.readInt());
			obj.Add("times", msg.readInt());
			InterClientEvent.Call_NOTIFY_SECRET_PARAM(obj);
		}

		private void netNotifySecretResult(ByteArray msg)
		{
			Dictionary<object,object> obj = new Dictionary<object, object>();
			// Result, then type_id.
			obj.Add("result", msg.readInt());
			obj.Add("type_id", msg.readInt());
			InterClientEvent.Call_NOTIFY_SECRET_RESULT(obj);
		}

		private void netNotifySecretType(ByteArray msg)
		{
			InterClientEvent.Call_NOTIFY_SECRET_TYPE(msg.readInt());
		}

		// Windows and notices

		private void netNotifyGUIShowTag(ByteArray msg)
		{
			Dictionary<object,object> obj = new Dictionary<object, object>();
			// Tag, then show.
			obj.Add("tag", msg.readInt());
			obj.Add("show", msg.readInt());
			InterClientEvent.Call_NOTIFY_GUI_SHOW_TAG(obj);
		}

		private void netNotifyGuiOpenPanel(ByteArray msg)
		{
			Dictionary<object,object> obj = new Dictionary<object, object>();
			// Panel id, then string param.
			obj.Add("panel", msg.readInt());
			obj.Add("param", readString(msg));
			InterClientEvent.Call_NOTIFY_GUI_OPEN_PANEL(obj);
		}

		private void netNotifyEnableWindow(ByteArray msg)
		{
			Dictionary<object,object> obj = new Dictionary<object, object>();
			// Window id, then enable flag.
			obj.Add("windowid", msg.readInt());
			obj.Add("enable", msg.readInt());
			InterClientEvent.Call_NOTIFY_ENABLE_WINDOW(obj);
		}

		private void netNotifyHighFocus(ByteArray msg)
		{
			InterClientEvent.Call_NOTIFY_HIGH_FOCUS(msg.readInt());
		}

		private void netNotifyURL(ByteArray msg)
		{
			// Payload is the bare string.
			InterClientEvent.Call_NOTIFY_URL(readString(msg));
		}

		private void netNotifyCountDown(ByteArray msg)
		{
			Dictionary<object,object> obj = new Dictionary<object, object>();
			// Time, then text; the FB and screen countdowns below read the same layout.
			obj.Add("time", msg.readInt());
			obj.Add("msg", readString(msg));
			InterClientEvent.Call_NOTIFY_COUNT_DOWN(obj);
		}

		private void netNotifyFBCountDown(ByteArray msg)
		{
			Dictionary<object,object> obj = new Dictionary<object, object>();
			obj.Add("time", msg.readInt());
			obj.Add("msg", readString(msg));
			InterClientEvent.Call_NOTIFY_FB_COUNT_DOWN(obj);
		}

		private void netResScreenCountDown(ByteArray msg)
		{
			Dictionary<object,object> obj = new Dictionary<object, object>();
			obj.Add("time", msg.readInt());
			obj.Add("msg", readString(msg));
			InterClientEvent.Call_SCREEN_COUNT_DOWN_RES(obj);
		}

		private void netNotifyDisposeFlag(ByteArray msg)
		{
			// Single int.
			InterClientEvent.Call_NOTIFY_DISPOSE_FLAG(msg.readInt());
		}
	}
}
