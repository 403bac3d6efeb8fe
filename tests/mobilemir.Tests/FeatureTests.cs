/*
 * Each test drives one feature of a real InterClient through a Session. Server messages are
 * written as pipe-separated lines: a message id, then fields typed h (2 bytes), i (signed 4), u
 * (unsigned 4) or s (length-prefixed UTF-8). GameServer.Encode frames them and they are sent over
 * loopback. The test waits for the named event, then checks its param and the state the handlers
 * left on the client, its main character, map and ghosts. Each test opens and disposes its own
 * Session.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using InterMsg;
using Xunit;

namespace mobilemir.Tests
{
	// One test a feature of the client: the server's messages of that feature through ParseMsg and its handlers.
	public class FeatureTests
	{
		[Fact]
		public void ConnectAndKeepAlive()
		{
			using Session s = new Session();
			// ENTER_GAME returns its one int field, 100, as the param, and is followed by a ping
			// from the client that the test reads straight off the server socket.
			Assert.Equal(100, s.Send("ENTER_GAME", "12353|i:100"));
			byte[] ping = new byte[6];
			// With this timeout a missing ping makes Receive throw after 5 s instead of blocking
			// the test run.
			s.mServer.ReceiveTimeout = 5000;
			Assert.Equal(6, s.mServer.Receive(ping, SocketFlags.None));
			// A bare frame: length 2 as 0,0,0,2, then the id 0x3B10, which is 15120 big-endian,
			// with no fields.
			Assert.Equal(new byte[] { 0, 0, 0, 2, 0x3B, 0x10 }, ping);
			Assert.True(s.mClient.pingTimer.Enabled);
			// After one unanswered ping the watchdog reads 1; the 15121 answer below must bring it
			// back to 0.
			Assert.Equal(1, s.mClient.mPingWatchDog);
			// The answer raises no event, so SendQuiet follows it with a chat result to know the
			// client has read it.
			s.SendQuiet("15121");
			Assert.Equal(0, s.mClient.mPingWatchDog);
		}

		[Fact]
		public void LoginAndCharacters()
		{
			using Session s = new Session();
			Assert.Equal(100, s.Send("AUTHENTICATED", "12289|i:100"));
			// Two characters are listed; the param is their count, and mCharList keeps them in
			// order, so index 1 is Mira, whose online flag is 1.
			Assert.Equal(2, s.Send("LIST_CHARACTER", "12305|i:1|i:2|i:35|i:1|i:0|i:0|s:Aldric|i:12|i:2|i:1|i:1|s:Mira"));
			Assert.Equal("Mira", s.mClient.mCharList[1].mName);
			Assert.Equal(1, s.mClient.mCharList[1].mOnline);
			// This param is a Dictionary<string, object>, unlike the Dictionary<object, object>
			// that SendObj casts to, so it is cast here directly.
			Dictionary<string, object> created = (Dictionary<string, object>)s.Send("CREATE_CHARACTER", "12321|i:1|s:Nox");
			Assert.Equal("Nox", created["resname"]);
			Assert.Equal(1, s.Send("DELETE_CHARACTER", "12337|i:1"));
			// Only the session id stored on the client is checked, not the event's param.
			s.Send("YOUKE_SESSIONID", "16167|s:abc123");
			Assert.Equal("abc123", s.mClient.mSessionID);
			Assert.Equal("kicked", s.SendObj("NOTIFY_SESSION_CLOSED", "16209|i:2|s:kicked")["msg"]);
		}

		[Fact]
		public void MainCharacterAndStats()
		{
			using Session s = new Session();
			InterMainCharacter main = s.mClient.mMainCharacter;
			// CHARACTER_LOAD returns the InterMainCharacter the client already held, filled in
			// place, so the reference taken before the load stays live.
			Assert.Same(main, s.Send("CHARACTER_LOAD", Session.MainCharacter));
			Assert.Equal(1001u, main.mID);
			Assert.Equal("Aldric", s.mClient.mMainCharacterName);
			// The main character is also registered among the map's ghosts, keyed by its id as a
			// string.
			Assert.Same(main, s.mClient.mMap.mGhosts["1001"]);
			// Ints(26, 500) gives 26 int fields of 500, and the 27th is 9: the event reports 9 as
			// newAllce while 500 lands in mMaxHp.
			Dictionary<object, object> allce = s.SendObj("ATTRIBUTE_CHANGE", "16137" + Session.Ints(26, 500) + "|i:9");
			Assert.Equal(9, allce["newAllce"]);
			Assert.Equal(500, main.mMaxHp);
			// Twelve int fields, six of 70 then six of -3; the event's consign_vc_change is -3 and
			// the character's mConsignVcoin is 70.
			Assert.Equal(-3, s.SendObj("GAMEMONEY_CHANGE", "16144" + Session.Ints(6, 70) + Session.Ints(6, -3))["consign_vc_change"]);
			Assert.Equal(70, main.mConsignVcoin);
			// u fields are unsigned, so the next level's experience is compared as 9000u.
			s.Send("EXP_CHANGE", "16147|u:5000|u:9000|i:800");
			Assert.Equal(9000u, main.mExperienceNext);
			s.Send("LEVEL_CHANGE", "16148|i:36");
			Assert.Equal(36, main.mLevel);
			s.Send("NOTIFY_VIP_INFO", "16263|i:3|i:600");
			Assert.Equal(600, main.mVcoinAccu);
		}

		[Fact]
		public void SkillsAndHuntLife()
		{
			using Session s = new Session();
			Assert.Equal(1, s.SendObj("SKILL_CHANGE", "16136|i:7|i:2|i:40|i:0|i:1")["skill_isactive"]);
			Assert.Equal(40, ((InterSkill)s.mClient.mMainCharacter.mSkills[7]).mExp);
			// Two messages that raise no event share one SendQuiet: a skill description for id 7
			// with eight int fields of 3, and a hunt-life entry for id 4 followed by 18 ints.
			s.SendQuiet("16166|i:7" + Session.Ints(8, 3), "16286|i:4|s:虎" + Session.Ints(18, 6));
			Assert.Equal(3, s.mClient.mSkillDesp[7].spell);
			Assert.Equal("虎", s.mClient.mHuntLifeDesp[4].huntname);
			// Sixteen fields of 2 then one of 8; the 17th field is what reaches
			// mHuntLifeAntiMagic.
			s.Send("HUNTLIFE_ADD_ATTRINFO", "16287" + Session.Ints(16, 2) + "|i:8");
			Assert.Equal(8, s.mClient.mMainCharacter.mHuntLifeAntiMagic);
		}

		[Fact]
		public void MapAndGhosts()
		{
			using Session s = new Session();
			InterMap map = s.mClient.mMap;
			// MAP_ENTER returns the client's own InterMap filled in place, so map stays the live
			// object for the checks below.
			Assert.Same(map, s.Send("MAP_ENTER", Session.MapEnter));
			Assert.Equal("比奇城", map.mName);
			Assert.True(map.mRunPlayer);
			// Meet adds ghost 2002, Bob, with max HP 380, stored under the key "2002".
			InterGhost bob = (InterGhost)s.Send("NOTIFY_MAP_MEET", Session.Meet);
			Assert.Same(bob, map.mGhosts["2002"]);
			Assert.Equal(380, bob.mMaxHp);
			s.Send("NOTIFY_PLAYER_CHANGE", "16135|u:2002|i:9|i:8|i:7|i:6");
			Assert.Equal(6, bob.mWing);
			// MAP_BYE returns the leaving id as a uint and removes that ghost.
			Assert.Equal(2002u, s.Send("MAP_BYE", "16131|u:2002"));
			Assert.False(map.mGhosts.ContainsKey("2002"));
			s.Send("MAP_LEAVE", "16130");
			// MAP_LEAVE carries no fields; the map just left, m01 from MapEnter, is kept in
			// mLastMap_ID.
			Assert.Equal("m01", map.mLastMap_ID);
		}

		[Fact]
		public void Movement()
		{
			using Session s = new Session();
			InterGhost bob = (InterGhost)s.Send("NOTIFY_MAP_MEET", Session.Meet);
			s.Send("INTER_TURN", "12834|u:2002|i:5");
			Assert.Equal(5, bob.mDir);
			// Walk fields come as x, direction, id, y, then a last field; 124, 3, 2002, 91 leave
			// Bob at (124, 91) facing 3.
			s.Send("INTER_WALK", "12802|i:124|i:3|u:2002|i:91|i:1");
			Assert.Equal((124, 91, 3), (bob.mX, bob.mY, bob.mDir));
			s.Send("FORCE_MOVE", "16149|u:2002|i:10|i:11|i:0");
			Assert.Equal((10, 11), (bob.mX, bob.mY));
			// A run puts x before the id, then y and direction after it: 12, 13, 6.
			s.Send("RUN", "12818|i:12|u:2002|i:13|i:6");
			Assert.Equal((12, 13, 6), (bob.mX, bob.mY, bob.mDir));
		}

		[Fact]
		public void Chat()
		{
			using Session s = new Session();
			s.Send("MAP_CHAT", "12546|u:7|s:Bob|s:hello all");
			s.Send("WORLD_CHAT", "16208|u:7|i:1|s:Bob|s:hi world|i:0");
			Assert.Equal("hi team", s.SendObj("NOTIFY_GROUP_CHAT", "16180|s:Bob|i:0|s:hi team")["msg"]);
			// Map, world and group chat each append to mChatHistroy in arrival order, tagged by
			// type, so the three types come back in send order.
			Assert.Equal(new[] { "地图", "世界", "组队" }, s.mClient.mChatHistroy.ConvertAll(c => (string)c["type"]));
			// This is the same message SendQuiet uses as its marker, there with 0; its param is
			// the int field.
			Assert.Equal(3, s.Send("MAP_CHAT_RES", "12545|i:3"));
		}

		[Fact]
		public void Combat()
		{
			using Session s = new Session();
			Assert.Equal(4, s.SendObj("ATTACK", "12850|u:2002|i:4")["param"]);
			Assert.Equal("skill5", s.SendObj("USE_SKILL", "12882|u:1001|i:5|i:1|i:2|u:2002|i:0")["skill_name"]);
			InterGhost bob = (InterGhost)s.Send("NOTIFY_MAP_MEET", Session.Meet);
			DateTime sent = DateTime.Now;
			// An injury to Bob: HP 300, change -80, then a delay of 300 ms, source 1001. The delay
			// holds it back, so no event is raised yet and Bob keeps 380.
			s.SendQuiet("16132|u:2002|i:300|i:-80|i:300|i:1001|i:0");
			Assert.False(s.Raised("NOTIFY_INJURY"));
			Assert.Equal(380, bob.mHp);
			// With no lines SendObj sends nothing and only polls Update until the delayed injury
			// comes out.
			Assert.Equal(-80, s.SendObj("NOTIFY_INJURY")["change"]);
			// At least the 300 ms delay must have passed; 290 leaves 10 ms of slack.
			Assert.True(DateTime.Now - sent >= TimeSpan.FromMilliseconds(290));
			Assert.Equal(300, bob.mHp);
			s.Send("NOTIFY_DIE", "16133|u:2002|i:0|i:0|i:0|i:1001");
			Assert.Equal(1, bob.mDead);
			// RELIVE_NOTIFY carries the id as an i field, yet it still finds Bob and sets mDead
			// back to 0.
			s.Send("RELIVE_NOTIFY", "16162|i:2002|i:1");
			Assert.Equal(0, bob.mDead);
		}

		[Fact]
		public void NpcTalkAndShops()
		{
			using Session s = new Session();
			Assert.Equal("Welcome", s.SendObj("NPC_TALK", "13313|u:2002|i:0|i:0|s:Shop|s:Welcome")["msg"]);
			Assert.Equal(9, s.SendObj("NPC_TALKWINDOW", "13314|u:2002|i:9|i:1|s:menu")["windowid"]);
			InterGhost npc = (InterGhost)s.Send("NOTIFY_MAP_MEET", Session.Meet);
			// NPC_SHOP fills the ghost with that id, so ghost 2002 gets page 2 and a goods list
			// whose first entry has type 12 and price 50.
			s.Send("NPC_SHOP", "13329|u:2002|s:goods|i:2|i:1|i:0|i:11|i:12|i:1|i:0|i:50|i:60");
			Assert.Equal(2, npc.mNpcGoodPage);
			Assert.Equal((12, 50), (npc.mNpcGoods[0].type_id, npc.mNpcGoods[0].price));
			Assert.Equal(1, s.SendObj("NPC_BUY", "13361|u:2002|i:1")["result"]);
			// The guild shop puts its goods under data as a List<InterGoods>; the last field, 8,
			// becomes the first item's oldprice.
			List<InterGoods> guildGoods = (List<InterGoods>)s.SendObj("NOTIFY_GUILD_SHOP", "16338|i:1|i:3|i:4|i:5|i:6|i:0|i:7|i:8")["data"];
			Assert.Equal(8, guildGoods[0].oldprice);
		}

		[Fact]
		public void ItemsAndEquipment()
		{
			using Session s = new Session();
			// The param is the very dictionary stored in mItems under the position given by the
			// first field, 4.
			Dictionary<object, object> item = s.SendObj("NOTIFY_ITEM_CHANGE", "16134|i:4|i:300|i:2|i:0");
			Assert.Same(item, s.mClient.mMainCharacter.mItems[4]);
			// This message raises no event and writes to InterItemDef.shenqi, which is static and
			// so outlives the Session.
			s.SendQuiet("16334|i:1|i:901|i:2|i:3");
			Assert.Equal(3, InterItemDef.shenqi[901]["level"]);
			Assert.Equal(1, s.Send("UPGRADE_EQUIP_RES", "14865|i:1"));
		}

		[Fact]
		public void Tasks()
		{
			using Session s = new Session();
			// h fields are 2 bytes; the first h, 2, becomes the task's state, and the task is
			// stored under its id, 5.
			InterTask task = (InterTask)s.Send("TASK_CHANGE", "16146|i:5|i:0|h:2|h:1|h:0|h:0|i:0|s:Wolves|s:Hunt wolves");
			Assert.Same(task, s.mClient.mMainCharacter.mTasks[5]);
			Assert.Equal(2, task.mState);
			// The description goes into the task already held under id 5, and that id is the
			// param.
			Assert.Equal(5, s.Send("TASK_DESP", "13137|i:5|h:1|s:Ten wolves"));
			Assert.Equal("Ten wolves", task.mDesp);
		}

		[Fact]
		public void Guild()
		{
			using Session s = new Session();
			s.Send("LIST_GUILD", "14081|i:1|s:Lions|i:20|s:roar|i:40");
			Assert.Equal(20, s.mClient.mGuildList["Lions"].mMemberNumber);
			// Guild info is matched by name, Lions, and sets its master, Rex, on the entry in
			// mGuildList.
			s.Send("GET_GUILD_INFO", "14097|s:Lions|i:21|s:roar|s:notice|i:5|s:Rex|i:1|i:40|i:2|i:0|i:50|i:9|i:100|u:3");
			InterGuild lions = s.mClient.mGuildList["Lions"];
			Assert.Equal("Rex", lions.mMasterName);
			// Type 101 puts members into mRealMembers, keyed by name, each a dictionary of its
			// fields; the last h, 40, is the level.
			s.Send("LIST_GUILD_MEMBER", "14161|s:Lions|i:101|i:1|s:Rex|h:1|h:1|h:0|h:2|h:40|i:0|i:0|i:5|i:0");
			Assert.Equal(40, ((Dictionary<object, object>)lions.mRealMembers["Rex"])["level"]);
			s.Send("GHOST_GUILD_INFO", "16153|u:2002|s:Lions|i:3");
			Assert.Equal("Lions", s.mClient.mMap.mGhosts["2002"].mGuildName);
			s.Send("NOTIFY_GUILD_LEVEL", "16356|s:Lions|i:3");
			Assert.Equal(3, lions.mLevel);
		}

		[Fact]
		public void GroupAndTeam()
		{
			using Session s = new Session();
			InterGhost bob = (InterGhost)s.Send("NOTIFY_MAP_MEET", Session.Meet);
			s.Send("GROUP_INFO", "16165|u:2002|i:6|s:Band|s:Rex");
			Assert.Equal((6, "Rex"), (bob.mGroupID, bob.mGroupLeader));
			// Two members, Rex then Bob, go into the main character's mGroupMembers in order.
			s.Send("GROUP_INFO_CHANGE", "16163|i:6|i:0|s:Band|s:Rex|i:2|s:Rex|i:40|i:1|i:0|i:0|i:0|s:Bob|i:33|i:2|i:1|i:0|i:0");
			// The asserts below read through this reference, so they pass only while later changes
			// refill this same list.
			List<Dictionary<object, object>> members = s.mClient.mMainCharacter.mGroupMembers;
			Assert.Equal("Bob", members[1]["name"]);
			// Group 6 with two member blocks of six ints; the second block's 250 HP goes to Bob at
			// index 1.
			s.Send("GROUP_STATE", "16164|i:6|i:2|i:1|i:400|i:100|i:410|i:120|i:40|i:1|i:250|i:90|i:380|i:90|i:33");
			Assert.Equal(250, members[1]["hp"]);
			// The same change twice: Bob keeps his state both times, and Ann, who has none yet, is carried over without one.
			s.Send("GROUP_INFO_CHANGE", "16163|i:6|i:0|s:Band|s:Rex|i:2|s:Bob|i:33|i:2|i:1|i:0|i:0|s:Ann|i:20|i:0|i:1|i:0|i:0");
			s.Send("GROUP_INFO_CHANGE", "16163|i:6|i:0|s:Band|s:Rex|i:2|s:Bob|i:33|i:2|i:1|i:0|i:0|s:Ann|i:20|i:0|i:1|i:0|i:0");
			// Bob now leads the list, so his kept 250 HP is read at index 0.
			Assert.Equal(250, members[0]["hp"]);
		}

		[Fact]
		public void TradeAndConsignment()
		{
			using Session s = new Session();
			// The invite's param is the inviter's name string itself.
			Assert.Equal("Bob", s.Send("NOTIFY_TRADE_INVITE", "16182|s:Bob"));
			Assert.Equal(300, s.SendObj("NOTIFY_TRADE_ITEM_CHANGE", "16184|i:1|i:0|i:300|i:2")["type_id"]);
			// Two consignment entries of five fields each under data; the second one's seller is
			// Mira.
			List<Dictionary<object, object>> list = (List<Dictionary<object, object>>)s.SendObj("GET_CONSIGN_BUY_INFO_RES", "16296|i:2|i:1|i:300|i:1|i:90|s:Bob|i:2|i:301|i:5|i:10|s:Mira")["data"];
			Assert.Equal("Mira", list[1]["seller"]);
		}

		[Fact]
		public void FriendsAndMail()
		{
			using Session s = new Session();
			Assert.Equal(1, s.SendObj("NOTIFY_FRIEND_CHANGE", "14593|s:Bob|i:0|i:1|i:33|i:2")["online"]);
			Assert.Equal(3, s.Send("NOTIFY_NEW_MAIL", "16361|i:3"));
			Assert.Equal("Gift", s.SendObj("NOTIFY_MAIL", "16364|i:7|s:Gift|i:0")["title"]);
		}

		[Fact]
		public void Mounts()
		{
			using Session s = new Session();
			Assert.Equal(12, s.SendObj("NOTIFY_MOUNT_DESP", "16372|i:2|s:Horse|i:12")["speed"]);
			Assert.Equal(70, s.SendObj("NOTIFY_MOUNT_EXP_CHANGE", "16379|i:2|i:70")["exp"]);
		}

		[Fact]
		public void AchievementsAndActivities()
		{
			using Session s = new Session();
			Assert.Equal("First blood", s.SendObj("NOTIFY_ACHIEVE_DONE", "16256|i:8|s:First blood")["name"]);
			// A count of 2, then id and flag pairs; the second pair's id is 9.
			List<Dictionary<object, object>> list = (List<Dictionary<object, object>>)s.SendObj("ACH_LIST_RES", "13494|i:2|i:8|i:1|i:9|i:0")["data"];
			Assert.Equal(9, list[1]["id"]);
			Assert.Equal(1, s.SendObj("NOTIFY_SHOW_ICON", "16281|i:4|i:1")["stat"]);
		}

		[Fact]
		public void Settings()
		{
			using Session s = new Session();
			// Shortcuts come back as a dictionary keyed by strings, and the entry under "1" holds
			// param 300.
			Dictionary<object, object> shortcut = (Dictionary<object, object>)s.SendObj("LOAD_SHORTCUT", "13121|i:2|i:1|i:0|i:7|i:2|i:1|i:300")["1"];
			Assert.Equal(300, shortcut["param"]);
			// A count of 3, then three ints, returned as a List<int>.
			Assert.Equal(new List<int> { 1, 0, 1 }, s.Send("LOAD_PLAYSETTING", "13217|i:3|i:1|i:0|i:1"));
			s.Send("CHANGE_ATTACK_MODE_RES", "13057|i:2");
			Assert.Equal(2, s.mClient.mMainCharacter.mAttackMode);
		}

		[Fact]
		public void WindowsAndNotices()
		{
			using Session s = new Session();
			Assert.Equal(1, s.SendObj("NOTIFY_GUI_SHOW_TAG", "16224|i:3|i:1")["show"]);
			Assert.Equal("http://localhost/news", s.Send("NOTIFY_URL", "16216|s:http://localhost/news"));
			Assert.Equal("Siege", s.SendObj("NOTIFY_COUNT_DOWN", "16197|i:60|s:Siege")["msg"]);
		}
	}
}
