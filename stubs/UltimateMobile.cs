// Stand-in for the mobile services plugin: its singleton access, local notifications and game
// services (leaderboards), which print what they are asked to do.
using System;

public class SA_Singleton<T> where T : new()
{
    public static T instance { get; } = new T();
}

public class UM_NotificationController
{
    public void CancelAllLocalNotifications() => Console.WriteLine("Notifications: all cancelled");

    public void ScheduleLocalNotification(string title, string message, int seconds) =>
        Console.WriteLine("Notification in " + seconds + " s: " + title + ": " + message);
}

public class UM_GameServiceManager
{
    public void Connect() => Console.WriteLine("Game services: connected");
    public void SubmitScore(string leaderboard, long score) => Console.WriteLine("Game services: score " + score + " submitted to " + leaderboard);
    public void ShowLeaderBoardUI(string leaderboard) => Console.WriteLine("Game services: leaderboard " + leaderboard + " shown");
}
