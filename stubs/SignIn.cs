// Stand-in for the game-services sign-in (GooglePlayCenterWrapper): never signed in, it says so.
using UnityEngine;

public static class GooglePlayCenterWrapper
{
    public static void showAcievements() => Engine.Out.WriteLine("sign-in: not signed in, no achievements shown");

    public static void showLeaderboard(string id) => Engine.Out.WriteLine("sign-in: not signed in, no leaderboard shown");
}
