/*
 * Turns each received server message into a named notification. A client handler calls the
 * matching static Call_X with a payload; Call strips the "Call_" prefix from the caller's name and
 * passes that name and the payload to whoever subscribed to OnEvent. Payloads are untyped:
 * depending on the message they are a Dictionary<object,object> keyed by field name, a boxed int,
 * a string, an InterGhost, or null. Subscribers run synchronously on the raising thread; for
 * NOTIFY_INJURY and NOTIFY_DIE that is the thread calling InterClient.Update.
 */
using System;
using System.Runtime.CompilerServices;

/*
 *客户端事件: 每条消息一个 Call_X, 界面订阅 OnEvent
 *
 */

namespace InterMsg
{
	/// <summary>
	/// Subscribers receive the event name without its prefix, such as "MAP_MEET", and a payload
	/// whose shape depends on that name.
	/// </summary>
	public delegate void InterClientEventHandler(string name, object param);

	public class InterClientEvent {
		/// <summary>
		/// Static, so a single subscriber list serves every InterClient in the process; the console
		/// host prints the name and JSON here.
		/// </summary>
		public static event InterClientEventHandler OnEvent;

		/// <summary>
		/// CallerMemberName fills name with the calling method's name. A call from Call_MAP_ENTER
		/// yields "Call_MAP_ENTER", and the Substring leaves "MAP_ENTER". Every caller here is a
		/// Call_ method, which keeps the fixed five-character cut valid.
		/// </summary>
		private static void Call(object param, [CallerMemberName] string name = "")
		{
			// Copying the delegate first means a subscriber removed on another thread between the
			// check and the invoke cannot leave a null to call; with no subscribers the
			// notification is dropped.
			InterClientEventHandler handler = OnEvent;
			if (handler != null) handler(name.Substring("Call_".Length), param);
		}

		/// <summary>
		/// Each Call_X only forwards to Call. Its name after the prefix is the exact event name
		/// subscribers compare against, so renaming a method renames its event.
		/// </summary>
		public static void Call_AUTHENTICATED(object param) { Call(param); }
		public static void Call_ENTER_GAME(object param) { Call(param); }
		public static void Call_LIST_CHARACTER(object param) { Call(param); }
		public static void Call_CREATE_CHARACTER(object param) { Call(param); }
		public static void Call_DELETE_CHARACTER(object param) { Call(param); }
		public static void Call_CHARACTER_LOAD(object param) { Call(param); }
		public static void Call_YOUKE_SESSIONID(object param) { Call(param); }
		public static void Call_MAP_ENTER(object param) { Call(param); }
		public static void Call_MAP_LEAVE(object param) { Call(param); }
		public static void Call_MAP_BYE(object param) { Call(param); }
		public static void Call_MAP_CHAT(object param) { Call(param); }
		public static void Call_WORLD_CHAT(object param) { Call(param); }
		public static void Call_HORN_CHAT(object param) { Call(param); }
		public static void Call_PRIVATE_CHAT(object param) { Call(param); }
		public static void Call_GUILD_CHAT(object param) { Call(param); }
		public static void Call_INTER_TURN(object param) { Call(param); }
		public static void Call_INTER_SLOW_WALK(object param) { Call(param); }
		public static void Call_INTER_WALK(object param) { Call(param); }
		public static void Call_FORCE_MOVE(object param) { Call(param); }
		public static void Call_WALK_RES(object param) { Call(param); }
		public static void Call_RUN(object param) { Call(param); }
		public static void Call_RUN_RES(object param) { Call(param); }
		public static void Call_NPC_TALK(object param) { Call(param); }
		public static void Call_NPC_TALKWINDOW(object param) { Call(param); }
		public static void Call_ATTACK(object param) { Call(param); }
		public static void Call_USE_SKILL(object param) { Call(param); }
		public static void Call_NPC_SHOP(object param) { Call(param); }
		public static void Call_NPC_BUY(object param) { Call(param); }
		public static void Call_LOAD_SHORTCUT(object param) { Call(param); }
		public static void Call_LOAD_PLAYSETTING(object param) { Call(param); }
		public static void Call_CHANGE_ATTACK_MODE_RES(object param) { Call(param); }
		public static void Call_VCOIN_SHOP_LIST(object param) { Call(param); }
		public static void Call_TASK_DESP(object param) { Call(param); }
		public static void Call_NOTIFY_SLAVE_DIE(object param) { Call(param); }
		public static void Call_NAME_ADD(object param) { Call(param); }
		public static void Call_REBORNATTRIBUTE_CHANGE(object param) { Call(param); }
		public static void Call_NOTIFY_NEW＿REBORNATTRIBUTE_CHANGE(object param) { Call(param); }
		public static void Call_ATTRIBUTE_CHANGE(object param) { Call(param); }
		public static void Call_SKILL_CHANGE(object param) { Call(param); }
		public static void Call_GAMEMONEY_CHANGE(object param) { Call(param); }
		public static void Call_HPMP_CHANGE(object param) { Call(param); }
		public static void Call_TASK_CHANGE(object param) { Call(param); }
		public static void Call_EXP_CHANGE(object param) { Call(param); }
		public static void Call_LEVEL_CHANGE(object param) { Call(param); }
		public static void Call_HUNTLIFE_ADD_ATTRINFO(object param) { Call(param); }
		public static void Call_HUNTLIFE_SUC(object param) { Call(param); }
		public static void Call_GUILD_INFO(object param) { Call(param); }
		public static void Call_LIST_GUILD(object param) { Call(param); }
		public static void Call_GET_GUILD_INFO(object param) { Call(param); }
		public static void Call_LIST_GUILD_MEMBER(object param) { Call(param); }
		public static void Call_LIST_GUILD_ENEMY(object param) { Call(param); }
		public static void Call_LIST_GUILD_FRIEND(object param) { Call(param); }
		public static void Call_GHOST_GUILD_INFO(object param) { Call(param); }
		public static void Call_GROUP_INFO(object param) { Call(param); }
		public static void Call_GHOST_MODE_NOTIFY(object param) { Call(param); }
		public static void Call_ALERT_NOTIFY(object param) { Call(param); }
		public static void Call_RELIVE_NOTIFY(object param) { Call(param); }
		public static void Call_GROUP_INFO_CHANGE(object param) { Call(param); }
		public static void Call_GROUP_STATE(object param) { Call(param); }
		public static void Call_MAP_CONN(object param) { Call(param); }
		public static void Call_MAP_SAFEAREA(object param) { Call(param); }
		public static void Call_PLAYER_TITLE(object param) { Call(param); }
		public static void Call_NPC_NAME(object param) { Call(param); }
		public static void Call_NPC_SHOW_FLAGS(object param) { Call(param); }
		public static void Call_NOTIFY_SHOW_ICON(object param) { Call(param); }
		public static void Call_NOTIFY_REARM_FINISHED_CONFIRM(object param) { Call(param); }
		/// <summary>
		/// The payload is the live InterGhost held in mMap.mGhosts, so later change handlers alter
		/// the object subscribers already hold.
		/// </summary>
		public static void Call_NOTIFY_MAP_MEET(object param) { Call(param); }
		/// <summary>
		/// Dictionary with srcid (boxed UInt32), cloth, weapon, hair and wing; it is raised even
		/// when the ghost is not on the map.
		/// </summary>
		public static void Call_NOTIFY_PLAYER_CHANGE(object param) { Call(param); }
		/// <summary>
		/// Carries srcid and name; a known ghost has already been renamed when this fires.
		/// </summary>
		public static void Call_NOTIFY_NPC_NAME_CHANGE(object param) { Call(param); }
		/// <summary>
		/// Carries x and y, which are already copied into the main character.
		/// </summary>
		public static void Call_NOTIFY_MAIN_PLAYER_LOCAL_POSITION(object param) { Call(param); }
		public static void Call_NOTIFY_MINI_MAP_CONN(object param) { Call(param); }
		public static void Call_NOTIFY_MAP_OPTION(object param) { Call(param); }
		public static void Call_NOTIFY_MAP_ITEM_OWNER(object param) { Call(param); }
		public static void Call_NOTIFY_MONSTER_ADD_INFO(object param) { Call(param); }
		public static void Call_NOTIFY_SLAVE_ADD_INFO(object param) { Call(param); }
		public static void Call_NOTIFY_PLAYER_ADD_INFO(object param) { Call(param); }
		public static void Call_NOTIFY_SET_MODEL(object param) { Call(param); }
		public static void Call_NOTIFY_PK_STATE_CHANGE(object param) { Call(param); }
		public static void Call_NOTIFY_STATUS_CHANGE(object param) { Call(param); }
		public static void Call_NOTIFY_MOUNT_CHANGE(object param) { Call(param); }
		public static void Call_NOTIFY_FIND_ROAD_GOTO(object param) { Call(param); }
		/// <summary>
		/// Payload is a single boxed int taken from the message, as for the other single-value
		/// notices.
		/// </summary>
		public static void Call_NOTIFY_GOTO_END(object param) { Call(param); }
		public static void Call_NOTIFY_FREE_DIRECT_FLY(object param) { Call(param); }
		/// <summary>
		/// The chat result events each carry one boxed int result code.
		/// </summary>
		public static void Call_MAP_CHAT_RES(object param) { Call(param); }
		public static void Call_PRIVATE_CHAT_RES(object param) { Call(param); }
		public static void Call_GROUP_CHAT_RES(object param) { Call(param); }
		public static void Call_GUILD_CHAT_RES(object param) { Call(param); }
		public static void Call_WORLD_CHAT_RES(object param) { Call(param); }
		public static void Call_HORN_CHAT_RES(object param) { Call(param); }
		public static void Call_NORMAL_CHAT_RES(object param) { Call(param); }
		/// <summary>
		/// The payload is the same dictionary instance appended to the chat history, with name,
		/// vipflag, msg and type.
		/// </summary>
		public static void Call_NOTIFY_GROUP_CHAT(object param) { Call(param); }
		/// <summary>
		/// Same shape as GROUP_CHAT, plus a leading srcid.
		/// </summary>
		public static void Call_NOTIFY_NORMAL_CHAT(object param) { Call(param); }
		public static void Call_NOTIFY_MONSTER_CHAT(object param) { Call(param); }
		public static void Call_NOTIFY_ITEM_TALK(object param) { Call(param); }
		public static void Call_NOTIFY_PLAYER_TALK(object param) { Call(param); }
		public static void Call_NOTIFY_BLACK_BOARD(object param) { Call(param); }
		public static void Call_USE_SKILL_RES(object param) { Call(param); }
		public static void Call_NOTIFY_USE_SKILL_EX(object param) { Call(param); }
		public static void Call_NOTIFY_PLAY_EFFECT(object param) { Call(param); }
		public static void Call_NOTIFY_FREE_RELIVE_LEVEL(object param) { Call(param); }
		public static void Call_NOTIFY_AUTO_FIGHT(object param) { Call(param); }
		public static void Call_NOTIFY_WAR_INFO(object param) { Call(param); }
		/// <summary>
		/// Carries a reason int and a message string.
		/// </summary>
		public static void Call_NOTIFY_SESSION_CLOSED(object param) { Call(param); }
		public static void Call_NOTIFY_CHINA_LIMIT_LV(object param) { Call(param); }
		public static void Call_UPDATE_TICKET_RES(object param) { Call(param); }
		public static void Call_NOTIFY_VIP_INFO(object param) { Call(param); }
		/// <summary>
		/// Boxed int that was also stored as mMainCharacter.mVipDraw.
		/// </summary>
		public static void Call_NOTIFY_VIP_DRAW_STATUS(object param) { Call(param); }
		public static void Call_NOTIFY_IF_VIP(object param) { Call(param); }
		public static void Call_NOTIFY_HAVE_NO_VIP_PROPS(object param) { Call(param); }
		public static void Call_NOTIFY_VIP_CHANGE(object param) { Call(param); }
		public static void Call_NOTIFY_OFFLINE_EXP_INFO(object param) { Call(param); }
		public static void Call_NOTIFY_PROSPERITY_CHANGE(object param) { Call(param); }
		public static void Call_NOTIFY_GAME_PARAM(object param) { Call(param); }
		public static void Call_NOTIFY_SKILL_DESP(object param) { Call(param); }
		public static void Call_GET_HUNT_LIFE_INFO_RES(object param) { Call(param); }
		/// <summary>
		/// The dictionary holds pos, type_id, number and flags. It is the same instance stored in
		/// mMainCharacter.mItems under pos.
		/// </summary>
		public static void Call_NOTIFY_ITEM_CHANGE(object param) { Call(param); }
		public static void Call_NOTIFY_ITEM_DESP(object param) { Call(param); }
		public static void Call_NOTIFY_ITEM_PLUS_DESP(object param) { Call(param); }
		public static void Call_NOTIFY_INFO_ITEM_CHANGE(object param) { Call(param); }
		public static void Call_NOTIFY_SLOT_ADD(object param) { Call(param); }
		public static void Call_INFO_ITEM_EXCHANGE_RES(object param) { Call(param); }
		public static void Call_ITEM_EXCHANGE_RES(object param) { Call(param); }
		public static void Call_PROTECT_ITEM_RES(object param) { Call(param); }
		public static void Call_MERGE_STEEL_RES(object param) { Call(param); }
		public static void Call_UPGRADE_EQUIP_RES(object param) { Call(param); }
		public static void Call_EXCHANGE_UPGRADE_RES(object param) { Call(param); }
		public static void Call_RE_RAND_ADD_RES(object param) { Call(param); }
		public static void Call_CLEAN_RES(object param) { Call(param); }
		public static void Call_GEM_STONE_FUSION_RES(object param) { Call(param); }
		public static void Call_GEM_STONE_INLAY_RES(object param) { Call(param); }
		public static void Call_UPGRADE_NO_GOLD_RES(object param) { Call(param); }
		public static void Call_NOTIFY_GEM_FUSION_INFO(object param) { Call(param); }
		public static void Call_NOTIFY_ITEM_STRONG_INFO(object param) { Call(param); }
		public static void Call_NOTIFY_STRENGTHEN_PARAM(object param) { Call(param); }
		public static void Call_NOTIFY_FAST_STRENGTHEN(object param) { Call(param); }
		public static void Call_NOTIFY_REARM_RESUTL(object param) { Call(param); }
		public static void Call_NOTIFY_WASH_ADD(object param) { Call(param); }
		public static void Call_NOTIFY_EQUIP_WINDOW(object param) { Call(param); }
		public static void Call_NOTIFY_TARGET_EQUIP_WINDOW(object param) { Call(param); }
		public static void Call_NOTIFY_EQUIP_DATA(object param) { Call(param); }
		public static void Call_NOTIFY_GUI_SHOW_MERGE_EQUIP(object param) { Call(param); }
		public static void Call_INFO_PLAYER_RES(object param) { Call(param); }
		/// <summary>
		/// Carries srcid and num, with "data" as a List&lt;string&gt; of num titles.
		/// </summary>
		public static void Call_NOTIFY_LIST_TALK_LIST(object param) { Call(param); }
		public static void Call_NOTIFY_LIST_TALK_CONTENT(object param) { Call(param); }
		public static void Call_NOTIFY_LIST_TALK_TITLE(object param) { Call(param); }
		/// <summary>
		/// Carries num, with "data" as a List&lt;InterGoods&gt;.
		/// </summary>
		public static void Call_NOTIFY_GUILD_SHOP(object param) { Call(param); }
		/// <summary>
		/// Raised with a null payload, so subscribers must not dereference it.
		/// </summary>
		public static void Call_NOTIFY_REFRESH_GUILD_SHOP(object param) { Call(param); }
		public static void Call_NOTIFY_GUILD_SHOP_UPDATE(object param) { Call(param); }
		public static void Call_NOTIFY_GUILD_CONDITION(object param) { Call(param); }
		public static void Call_NOTIFY_GUILD_LEVEL(object param) { Call(param); }
		public static void Call_NOTIFY_JOIN_GROUP_TO_LEADER(object param) { Call(param); }
		public static void Call_NOTIFY_INVITE_GROUP_TO_MEMBER(object param) { Call(param); }
		public static void Call_NOTIFY_GROUP_ONE_WORLD(object param) { Call(param); }
		public static void Call_NOTIFY_TEAM_INFO(object param) { Call(param); }
		/// <summary>
		/// Payload is a bare string.
		/// </summary>
		public static void Call_NOTIFY_TRADE_INVITE(object param) { Call(param); }
		public static void Call_NOTIFY_TRADE_INFO(object param) { Call(param); }
		public static void Call_NOTIFY_TRADE_ITEM_CHANGE(object param) { Call(param); }
		public static void Call_NOTIFY_CONSIGN_ITEM_CHANGE(object param) { Call(param); }
		/// <summary>
		/// Carries num, and "data" holds entries of id, type_id, number, price and seller.
		/// </summary>
		public static void Call_GET_CONSIGN_BUY_INFO_RES(object param) { Call(param); }
		public static void Call_CONSIGN_SELL_STATUS_CHANGE_RES(object param) { Call(param); }
		public static void Call_NOTIFY_FRIEND_CHANGE(object param) { Call(param); }
		public static void Call_NOTIFY_FRIEND_FRESH(object param) { Call(param); }
		public static void Call_NOTIFY_NEW_MAIL(object param) { Call(param); }
		public static void Call_NOTIFY_DELETE_MESSAGES(object param) { Call(param); }
		public static void Call_NOTIFY_MAIL(object param) { Call(param); }
		public static void Call_NOTIFY_MAIL_TITLE(object param) { Call(param); }
		public static void Call_NOTIFY_MAIL_DATA(object param) { Call(param); }
		public static void Call_NOTIFY_MAIL_ITEM(object param) { Call(param); }
		public static void Call_NOTIFY_MOUNT_DESP(object param) { Call(param); }
		public static void Call_NOTIFY_ACTIVATED_MOUNT(object param) { Call(param); }
		public static void Call_NOTIFY_INFO_MOUNT_CHANGE(object param) { Call(param); }
		public static void Call_NOTIFY_OPERATOR_MOUNT(object param) { Call(param); }
		public static void Call_NOTIFY_MOUNT_EXP_CHANGE(object param) { Call(param); }
		public static void Call_NOTIFY_ACHIEVE_DONE(object param) { Call(param); }
		public static void Call_NOTIFY_ACH_COUNT(object param) { Call(param); }
		public static void Call_ACH_LIST_RES(object param) { Call(param); }
		/// <summary>
		/// The treasures and gift-list events share the payload from readTypeNumberList: num plus a
		/// data list of type_id and number entries.
		/// </summary>
		public static void Call_NOTIFY_TREASURES_LIST(object param) { Call(param); }
		public static void Call_NOTIFY_SHOW_GIFT_LIST(object param) { Call(param); }
		/// <summary>
		/// Carries type and num, and "data" holds name/value entries.
		/// </summary>
		public static void Call_GET_CHART_INFO_RES(object param) { Call(param); }
		public static void Call_NOTIFY_ACTIVITY_LEVEL(object param) { Call(param); }
		public static void Call_NOTIFY_EVERY_DAY_WINDOWID(object param) { Call(param); }
		public static void Call_NOTIFY_SIGN_TIME(object param) { Call(param); }
		public static void Call_NOTIFY_NEW_FUNCTION(object param) { Call(param); }
		public static void Call_NOTIFY_SECRET_PARAM(object param) { Call(param); }
		public static void Call_NOTIFY_SECRET_RESULT(object param) { Call(param); }
		public static void Call_NOTIFY_SECRET_TYPE(object param) { Call(param); }
		public static void Call_NOTIFY_GUI_SHOW_TAG(object param) { Call(param); }
		public static void Call_NOTIFY_GUI_OPEN_PANEL(object param) { Call(param); }
		public static void Call_NOTIFY_ENABLE_WINDOW(object param) { Call(param); }
		public static void Call_NOTIFY_HIGH_FOCUS(object param) { Call(param); }
		/// <summary>
		/// Payload is a bare string.
		/// </summary>
		public static void Call_NOTIFY_URL(object param) { Call(param); }
		public static void Call_NOTIFY_COUNT_DOWN(object param) { Call(param); }
		public static void Call_NOTIFY_FB_COUNT_DOWN(object param) { Call(param); }
		public static void Call_SCREEN_COUNT_DOWN_RES(object param) { Call(param); }
		public static void Call_NOTIFY_DISPOSE_FLAG(object param) { Call(param); }
		/// <summary>
		/// Raised from Update when a queued delayed entry with msgid 16132 falls due. The payload
		/// is that queue dictionary, and the ghost's HP has already been set from its newhp.
		/// </summary>
		public static void Call_NOTIFY_INJURY(object param) { Call(param); }
		/// <summary>
		/// Raised from Update for any other delayed entry that falls due; the ghost, if it is still
		/// on the map, is already marked dead.
		/// </summary>
		public static void Call_NOTIFY_DIE(object param) { Call(param); }
	}
}
