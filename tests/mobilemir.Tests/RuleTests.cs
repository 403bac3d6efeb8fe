/*
 * Pins the branches that handlers take on particular field values. These cover negative HP and MP,
 * move results measured against mMoveStep, and reborn levels carried above 100000. They also cover
 * skill id 0, delayed messages dropped on map entry and relive, lists that name another map or
 * guild, and tasks not held. Many steps use SendQuiet and then Raised to show that a message
 * raised no event while still, or never, changing state.
 */
using System.Collections.Generic;
using InterMsg;
using Xunit;

namespace mobilemir.Tests
{
	// The rules and branches the features rest on.
	public class RuleTests
	{
		[Fact]
		public void HpMpComeAsZeroWhenNegativeAndHpChangeOnlyForTheMainCharacter()
		{
			using Session s = new Session();
			s.Send("CHARACTER_LOAD", Session.MainCharacter);
			InterGhost bob = (InterGhost)s.Send("NOTIFY_MAP_MEET", Session.Meet);
			// Negative HP and MP, -5 and -1, are reported as 0; since 2002 is not the main
			// character, the event has no hp_change.
			Dictionary<object, object> hit = s.SendObj("HPMP_CHANGE", "16145|u:2002|i:-5|i:-1|i:0");
			Assert.Equal((0, 0), ((int)hit["hp"], (int)hit["mp"]));
			Assert.False(hit.ContainsKey("hp_change"));
			Assert.Equal(0, bob.mHp);
			// The main character was loaded with 410 HP, so 400 gives hp_change 400 - 410 = -10.
			Assert.Equal(-10, s.SendObj("HPMP_CHANGE", "16145|u:1001|i:400|i:120|i:0")["hp_change"]);
			Assert.Equal(400, s.mClient.mMainCharacter.mHp);
		}

		[Fact]
		public void MovesFollowTheirResultAndStep()
		{
			using Session s = new Session();
			s.Send("CHARACTER_LOAD", Session.MainCharacter);
			// Message 12802 picks its event from its last field: 0 gives INTER_SLOW_WALK, 1 gives
			// INTER_WALK in FeatureTests, and 2 gives neither.
			s.Send("INTER_SLOW_WALK", "12802|i:1|i:1|u:2002|i:1|i:0");
			s.SendQuiet("12802|i:1|i:1|u:2002|i:1|i:2");
			Assert.False(s.Raised("INTER_WALK") || s.Raised("INTER_SLOW_WALK"));
			s.mClient.mMoveStep = 3;
			// The first field of 12801 is measured against mMoveStep: 3 equals it and gives
			// WALK_RES, while -1 gives INTER_WALK for the main character, 1001.
			Assert.Equal(3, s.SendObj("WALK_RES", "12801|i:3|i:2|i:20|i:10")["moveStep"]);
			Assert.Equal(1001u, s.SendObj("INTER_WALK", "12801|i:-1|i:2|i:21|i:11")["srcid"]);
			// Step 4 matches neither and raises nothing, yet the position is still written: y 22
			// and x 12 from the last two fields.
			s.SendQuiet("12801|i:4|i:2|i:22|i:12");
			Assert.False(s.Raised("WALK_RES") || s.Raised("INTER_WALK"));
			Assert.Equal((12, 22), (s.mClient.mMainCharacter.mX, s.mClient.mMainCharacter.mY));
			s.mClient.mMoveStep = 4;
			Assert.Equal(1001u, s.SendObj("RUN", "12817|i:13|i:-1|i:2|i:23")["srcid"]);
			// Step 5 differs from mMoveStep 4, yet the run still gives RUN_RES rather than RUN,
			// and 5 is stored in mMoveStepRes.
			s.Send("RUN_RES", "12817|i:14|i:5|i:2|i:24");
			Assert.False(s.Raised("RUN"));
			Assert.Equal(5, s.mClient.mMoveStepRes);
		}

		[Fact]
		public void RebornLevelGoesToTheMainCharacterOrAHeldGhost()
		{
			using Session s = new Session();
			// A first field of 2 is the reborn level itself, and the 27 fields of 4 that follow
			// fill attributes, IncrDodgePoint among them.
			s.Send("REBORNATTRIBUTE_CHANGE", "16290|i:2" + Session.Ints(27, 4));
			Assert.Equal((2, 4), (s.mClient.mMainCharacter.mRebornLevel, s.mClient.mMainCharacter.IncrDodgePoint));
			// A first field above 100000 carries the level as 100000 plus it, so 100005 gives 5;
			// with u:0 it goes to the main character and raises no event.
			s.SendQuiet("16290|i:100005|u:0");
			Assert.Equal(5, s.mClient.mMainCharacter.mRebornLevel);
			InterGhost bob = (InterGhost)s.Send("NOTIFY_MAP_MEET", Session.Meet);
			// The same form for held ghost 2002, where 100007 gives 7, raises an event whose name
			// must match character for character, wide underscore included.
			Assert.Equal(2002u, s.Send("NOTIFY_NEW＿REBORNATTRIBUTE_CHANGE", "16290|i:100007|u:2002"));
			Assert.Equal(7, bob.mRebornLevel);
		}

		[Fact]
		public void SkillsAreAddedThenUpdatedAndSkillZeroClearsThem()
		{
			using Session s = new Session();
			// The first change adds skill 7; the second updates the same InterSkill in place, to
			// level 3 and inactive.
			s.Send("SKILL_CHANGE", "16136|i:7|i:1|i:0|i:0|i:1");
			InterSkill skill = (InterSkill)s.mClient.mMainCharacter.mSkills[7];
			s.Send("SKILL_CHANGE", "16136|i:7|i:3|i:5|i:0|i:0");
			Assert.Same(skill, s.mClient.mMainCharacter.mSkills[7]);
			Assert.Equal((3, 0), (skill.mLevel, skill.misactive));
			// A skill id of 0 empties mSkills.
			s.Send("SKILL_CHANGE", "16136|i:0|i:0|i:0|i:0|i:0");
			Assert.Empty(s.mClient.mMainCharacter.mSkills);
		}

		[Fact]
		public void MapEnterAndReliveDropPendingDelayedMessages()
		{
			using Session s = new Session();
			// This injury's third int is a delay of 60000 ms, so it waits in mDelayMsg instead of
			// applying.
			s.SendQuiet("16132|u:2002|i:1|i:-1|i:60000|i:1|i:0");
			Assert.Single(s.mClient.mDelayMsg);
			s.Send("MAP_ENTER", Session.MapEnter);
			Assert.Empty(s.mClient.mDelayMsg);
			// A death with 60000 as its first int is sent quietly; the relive after it must leave
			// mDelayMsg empty.
			s.SendQuiet("16133|u:2002|i:60000|i:0|i:0|i:1");
			s.Send("RELIVE_NOTIFY", "16162|i:2002|i:1");
			Assert.Empty(s.mClient.mDelayMsg);
		}

		[Fact]
		public void MapListsIgnoreAnotherMap()
		{
			using Session s = new Session();
			InterMap map = (InterMap)s.Send("MAP_ENTER", Session.MapEnter);
			// Connections, safe areas and mini NPCs are kept only when their first field names the
			// current map, m01; the three for m02 sent next are ignored and raise no event.
			s.Send("MAP_CONN", "16168|s:m01|s:m02|s:Wood|i:1|i:2|i:3|i:4|i:1");
			s.Send("MAP_SAFEAREA", "16169|s:m01|i:5|i:6|i:3");
			s.SendQuiet("16228|s:m01|s:Smith|s:smith|i:7|i:8",
				"16168|s:m02|s:m01|s:Town|i:1|i:2|i:3|i:4|i:1", "16169|s:m02|i:5|i:6|i:3", "16228|s:m02|s:Guard|s:guard|i:7|i:8");
			Assert.False(s.Raised("MAP_CONN") || s.Raised("MAP_SAFEAREA"));
			Assert.Equal("Wood", ((InterMapConn)Assert.Single(map.mConn)).mDesMapName);
			Assert.Equal(6, Assert.Single(map.mSafeArea).mY);
			Assert.Equal("Smith", Assert.Single(map.mMiniNpc).mNpcName);
		}

		[Fact]
		public void GuildListsFollowTheirTypeAndGuild()
		{
			using Session s = new Session();
			s.Send("LIST_GUILD", "14081|i:1|s:Lions|i:20|s:roar|i:40");
			InterGuild lions = s.mClient.mGuildList["Lions"];
			string member = "|i:1|s:Rex|h:1|h:1|h:0|h:2|h:40|i:0|i:0|i:5|i:0";
			// Type 100, unlike 101 in FeatureTests, puts members into mEnteringMembers and leaves
			// mRealMembers null.
			s.Send("LIST_GUILD_MEMBER", "14161|s:Lions|i:100" + member);
			Assert.Null(lions.mRealMembers);
			Assert.True(lions.mEnteringMembers.ContainsKey("Rex"));
			s.Send("LIST_GUILD_ENEMY", "14177|s:Lions|i:1|s:Wolves");
			Assert.NotNull(lions.mEnemys);
			// An enemy list with count 0 sets mEnemys back to null, not to an empty list.
			s.Send("LIST_GUILD_ENEMY", "14177|s:Lions|i:0");
			Assert.Null(lions.mEnemys);
			// A friend list names its guild first, Bears, which is not in mGuildList, so no entry
			// is added and Lions keeps no friends.
			s.Send("LIST_GUILD_FRIEND", "14193|s:Bears|i:1|s:Lions");
			Assert.Null(lions.mFriends);
			Assert.False(s.mClient.mGuildList.ContainsKey("Bears"));
		}

		[Fact]
		public void VcoinShopFillsItsNpc()
		{
			using Session s = new Session();
			// After VCOIN_SHOP_LIST with 3003, NPC_SHOP for 3003 fills mVcoinShopNpc, though no
			// ghost 3003 was met.
			s.Send("VCOIN_SHOP_LIST", "13201|i:3003");
			s.Send("NPC_SHOP", "13329|u:3003|s:shop|i:1|i:1|i:0|i:11|i:12|i:1|i:1|i:50|i:60");
			Assert.Equal("元宝商城", s.mClient.mVcoinShopNpc.mName);
			Assert.Equal(12, s.mClient.mVcoinShopNpc.mNpcGoods[0].type_id);
		}

		[Fact]
		public void NameWithIconLosesItAndSetsIconAdd()
		{
			using Session s = new Session();
			InterGhost bob = (InterGhost)s.Send("NOTIFY_MAP_MEET", Session.Meet);
			// The ##icon## marker is taken off the name prefix and sets mIconAdd to 1; the param
			// is the ghost's id.
			Assert.Equal(2002u, s.Send("NAME_ADD", "16215|u:2002|s:##icon##[King]|s:the Bold"));
			Assert.Equal(("[King]", "the Bold", 1), (bob.mNamePre, bob.mNamePro, bob.mIconAdd));
		}

		[Fact]
		public void DescriptionForATaskNotHeldChangesNothing()
		{
			using Session s = new Session();
			// No task 5 is held, so the description raises no event and adds no task.
			s.SendQuiet("13137|i:5|h:1|s:Ten wolves");
			Assert.False(s.Raised("TASK_DESP"));
			Assert.Empty(s.mClient.mMainCharacter.mTasks);
		}
	}
}
