#if (UNITY_ANDROID || UNITY_IPHONE) && !UNITY_EDITOR

using GooglePlayGames.BasicApi.Multiplayer;

namespace GooglePlayGames.BasicApi.Multiplayer
{
    /// <summary>
    /// The delegate passed into the match listener method.
    /// </summary>
    public delegate void MatchDelegate(TurnBasedMatch match, bool shouldAutoLaunch);
}

namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// The delegate passed into the invitation listener method.
    /// </summary>
    public delegate void InvitationReceivedDelegate(
        Multiplayer.Invitation invitation, bool shouldAutoAccept);
}

#endif
