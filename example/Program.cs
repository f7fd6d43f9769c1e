// The start: plays Unity's part for one drive, from the engine button through the stop zone to the level's end.
using System;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// A panel counts as open when its local y is 100, the end of the TweenPosition set up in
    /// DriveScene.Build.
    /// </summary>
    static void Show(DriveScene drive, string moment)
    {
        Console.WriteLine("== " + moment + ": countdown " + drive.GM.GetComponent<TimerScript>().countDownText.text + ", state " + drive.GM.gameState
            + ", coins " + PlayerPrefs.GetInt("Coins", 0) + ", UnlockedLevel " + PlayerPrefs.GetInt("UnlockedLevel", 1)
            + ", success panel " + (drive.UI.LevelSuccessPanel.transform.localPosition.y == 100 ? "open" : "closed")
            + ", fail panel " + (drive.UI.LevelFailPanel.transform.localPosition.y == 100 ? "open" : "closed"));
    }

    public static void Main()
    {
        DriveScene drive = DriveScene.Load();
        // One frame lets the woken scripts run Start before the first status line.
        Engine.Frame();
        Show(drive, "level loaded");

        drive.UI.EngineStart(drive.UI.engineBtn);
        // Three seconds are 150 frames of 0.02 s each.
        Engine.Run(3);
        Show(drive, "engine started");

        drive.GM.Bus.transform.position = drive.Stop.transform.position;
        // Trigger messages are sent by hand: one enter, then one stay in each of 60 frames with
        // the bus placed inside the stop zone.
        drive.Stop.gameObject.SendMessage("OnTriggerEnter", drive.BusCollider);
        for (int i = 0; i < 60; i++)
        {
            drive.Stop.gameObject.SendMessage("OnTriggerStay", drive.BusCollider);
            Engine.Frame();
        }
        Show(drive, "stopped at the stop zone");
        Engine.Run(9);
        Show(drive, "stop done, EndPoint " + (drive.GM.EndPoint.activeSelf ? "shown" : "hidden"));

        drive.GM.Bus.transform.position = drive.EndPoint.transform.position;
        Engine.Frame();
        // The end trigger goes to the bus only while the EndPoint object is active.
        if (drive.EndPoint.gameObject.activeSelf) drive.GM.Bus.SendMessage("OnTriggerStay", drive.EndPoint);
        Engine.Run(1.5f);
        Show(drive, "in EndPoint");
    }
}
