/*
 * Base class for the tests. Each test starts with a reset engine, empty PlayerPrefs and console
 * output captured in Log, and Dispose resets the engine again. Parallel runs are turned off
 * because these states are shared.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Scene : IDisposable
{
    protected readonly StringWriter Log = new StringWriter();

    protected Scene()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        // Redirected so tests can count the lines the game code writes.
        Console.SetOut(Log);
    }

    public void Dispose() { Engine.Reset(); }

    protected static DriveScene Drive()
    {
        DriveScene drive = DriveScene.Load();
        // One frame runs start-up before the scene is returned.
        Engine.Frame();
        return drive;
    }

    /// <summary>
    /// Creates a named object holding one new component.
    /// </summary>
    protected static T Make<T>(string name = "Object") where T : Component, new() { return new GameObject(name).AddComponent<T>(); }
}
