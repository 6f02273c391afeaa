/*
 * Declares enums for quest and milestone progress, snapshot conflict policy, leaderboard time
 * scope and room update status.
 */
using UnityEngine;


namespace Prime31
{
	public enum GPGQuestMilestoneState
	{
		NotCompleted,
		CompletedNotClaimed,
		Claimed
	}


	public enum GPGQuestState
	{
		Upcoming,
		Open,
		Accepted,
		Completed,
		Expired,
		Failed
	}


	public enum GPGSnapshotConflictPolicy
	{
		/// <summary>
		/// Numbering starts at 2 here, so the default enum value 0 matches no named member.
		/// </summary>
		LastKnownGood = 2,
		MostRecentlyModified = 3
	}


	public enum GPGLeaderboardTimeScope
	{
		/// <summary>
		/// Unknown is -1 and Today starts at 1, so a default 0 also matches no member.
		/// </summary>
		Unknown = -1,
		Today = 1,
		ThisWeek = 2,
		AllTime = 3
	}


	public enum GPGRoomUpdateStatus
	{
		STATUS_OK = 0,
		STATUS_INTERNAL_ERROR = 1,
		STATUS_CLIENT_RECONNECT_REQUIRED = 2,
		STATUS_REAL_TIME_CONNECTION_FAILED = 7000,
		STATUS_MULTIPLAYER_DISABLED = 6003,
		STATUS_IOS_DOESNT_HAVE_THIS = 666
	}
}
