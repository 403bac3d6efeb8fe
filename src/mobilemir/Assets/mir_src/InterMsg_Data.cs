/*
 * Plain data holders for client state: the character select list, the main character, the current
 * map and the ghosts seen on it, goods, tasks, skills, hunt-life definitions and guilds. They have
 * public fields and no logic. The client's message handlers fill them and pass them to event
 * subscribers, and the console host serializes them with IncludeFields because nothing here is a
 * property.
 */
using System;
using System.Collections.Generic;

/*
 *客户端的数据: 角色, 地图, 物品, 任务, 技能, 行会
 *
 */

namespace InterMsg
{
	public enum GhostType { OTHER_PLAYER }

	/// <summary>
	/// Labels stored under "type" in chat history entries; the group and normal chat handlers tag
	/// their entries with cChatGroup and cChatNormal.
	/// </summary>
	public class PromptString {
		public const string cChatMap = "地图";
		public const string cChatWorld = "世界";
		public const string cChatHorn = "喇叭";
		public const string cChatPrivate = "私聊";
		public const string cChatGuild = "行会";
		public const string cChatGroup = "组队";
		public const string cChatNormal = "附近";
		public const string cVcoinShop = "元宝商城";
	}

	public class InterChar {
		public int mLevel, mJob, mGender, mOnline;
		public string mName;
	}

	/// <summary>
	/// One object on the map, stored in InterMap.mGhosts under the decimal string of mID. The
	/// map-meet handler fills its position, looks, HP and level. Later player-change and NPC-name
	/// notices, and delayed injury or death entries, update the same instance in place.
	/// </summary>
	public class InterGhost {
		public UInt32 mID;
		public int mType, mX, mY, mDir, mHp, mMp, mMaxHp, mLevel, mCloth, mWeapon, mHair, mWing;
		public int mGuildTitle, mGroupID, mDead, mRebornLevel, mIconAdd, mNpcShowFlags, mNpcGoodPage;
		public string mName, mGuildName, mGroupName, mGroupLeader, mNamePre, mNamePro;
		public List<InterGoods> mNpcGoods;
	}

	/// <summary>
	/// Derives from InterGhost, so the local-position handler writes its mX and mY into the
	/// inherited fields.
	/// </summary>
	public class InterMainCharacter : InterGhost {
		public UInt32 mExperience, mExperienceNext, mGuildSet;
		public int mMaxMp, mBurden, mMaxBurden, mLoad, mMaxLoad, mBrawn, mMaxBrawn, mJob, mGender, mGhostJob, mGhostGender;
		public int mTeXiao, mEquipEffect, mVcoinAccu, mVip, mVipDraw, timelevel, yuanshenlevel, mRemainTimeTipEquipt, mLoadtime;
		public int mAC, mMaxAC, mMAC, mMaxMAC, mDC, mMaxDC, mMC, mMaxMC, mSC, mMaxSC;
		public int mAccuracy, mDodge, mCritRate, mLuckyValue, mAngerMax, mShenshi, mZhenqi, mAllce;
		public int mGameMoney, mGameMoneyBind, mVCoin, mVCoinBind, mConsignGameMoney, mConsignVcoin;
		public int mAttackMode, mGhostMode, mGroupPickMode, GuildDonation, MemberDonation;
		public int mRebornPropsPoint, mDCReb, mMCReb, mSCReb, mACReb, mMACReb, mAccuracyReb, mDodgeReb, mHPMAXReb, mMPMAXReb;
		public int mRebornSuccessProb, mGiftRebornTimes, mRemainRebornTimes, mRebornNeedGameMoney, mRebornNeedVCoin;
		public int mNeedLevel, mDownLevel, mAddAttrPoint;
		public int IncrDCPoint, IncrMCPoint, IncrSCPoint, IncrACPoint, IncrMACPoint, IncrHPMAXPoint, IncrMPMAXPoint, IncrAccuracyPoint, IncrDodgePoint;
		public int mHuntLifeDC, mHuntLifeDCMAX, mHuntLifeMC, mHuntLifeMCMAX, mHuntLifeSC, mHuntLifeSCMAX, mHuntLifeAC, mHuntLifeACMAX;
		public int mHuntLifeMAC, mHuntLifeMACMAX, mHuntLifeHP, mHuntLifeMP, mHuntLifeAccuracy, mHuntLifeDodge, mHuntLifeLuck, mHuntLifeCritRate, mHuntLifeAntiMagic;
		public Dictionary<object,object> mSkills = new Dictionary<object, object>();
		/// <summary>
		/// Keyed by the bag position as a boxed int. Boxed ints compare by value, so a repeated
		/// position replaces the older entry. The item-change handler locks this dictionary while
		/// writing.
		/// </summary>
		public Dictionary<object,object> mItems = new Dictionary<object, object>();
		public Dictionary<object,object> mTasks = new Dictionary<object, object>();
		/// <summary>
		/// Each member is an untyped dictionary, like the other collections on this class.
		/// </summary>
		public List<Dictionary<object,object>> mGroupMembers = new List<Dictionary<object, object>>();
	}

	public class InterMap {
		public string mMap_ID, mLastMap_ID, mMapFile, mName;
		public int mMiniMapID, mMaskType, mWeather;
		public bool mRunMonster, mRunPlayer;
		/// <summary>
		/// Keyed by srcid.ToString(), so id 42 is stored under "42". Every access in the handlers
		/// and in Update locks this dictionary itself.
		/// </summary>
		public Dictionary<string, InterGhost> mGhosts = new Dictionary<string, InterGhost>();
		public List<object> mConn;
		public List<InterMapSafeArea> mSafeArea;
		public List<InterMapMiniNpc> mMiniNpc;
		public Dictionary<object, InterGhost> mMiniGhosts;
	}

	public class InterMapConn {
		public string mMapID, mDesMapID, mDesMapName;
		public int mFromX, mFromY, mDesX, mDesY, mSize;
	}

	public class InterMapSafeArea {
		public string mMapID;
		public int mX, mY, mSize;
	}

	public class InterMapMiniNpc {
		public string mMapID, mNpcName, mAliasName;
		public int mX, mY;
	}

	/// <summary>
	/// The guild shop handler fills these seven ints in this exact wire order.
	/// </summary>
	public class InterGoods {
		public int pos, good_id, type_id, number, price_type, price, oldprice;
	}

	public class InterTask {
		public int mTaskID, mFlags, mState, mParam_1, mParam_2, mParam_3, mParam_4, mDespState;
		public string mName, mShortDesp, mDesp;
	}

	public class InterSkill {
		public int mTypeID, mLevel, mExp, mParam1, misactive;
	}

	public class InterSkillDef {
		public int skill_id, L1_train, L1_need, L2_train, L2_need, L3_train, L3_need, spell_def, spell;
	}

	public class InterHuntLifeDef {
		public int huntlifeid, prob, dc, dcmax, mc, mcmax, sc, scmax, ac, acmax, mac, macmax, hp, mp, accuracy, dodge, luck, critrate, antimagic;
		public string huntname;
	}

	public class InterGuild {
		public string mName, mDesp, mNotice, mMasterName;
		public int mMemberNumber, mMasterLevel, mDonation, mMydonation, mLevel, IsKingGuild, Member_Max, mGuildPower, mNextLevelDonation;
		public UInt32 guild_set;
		/// <summary>
		/// Untyped dictionaries, like the collections on InterMainCharacter.
		/// </summary>
		public Dictionary<object,object> mRealMembers, mEnteringMembers, mEnemys, mFriends;
	}

	public class InterItemDef {
		/// <summary>
		/// Static, so one table is shared by every client in the process.
		/// </summary>
		public static Dictionary<int, Dictionary<string,int>> shenqi = new Dictionary<int, Dictionary<string, int>>();
	}
}
