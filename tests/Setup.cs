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
        Console.SetOut(Log);
    }

    public void Dispose() { Engine.Reset(); }

    protected static T Make<T>(string name = "Object") where T : Component, new() { return new GameObject(name).AddComponent<T>(); }
}
