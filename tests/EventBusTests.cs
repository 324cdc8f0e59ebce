/*
 * Checks that EventManager calls listeners in the order they were added, and how it handles
 * listeners destroyed by a scene load. It also checks that a manager placed in a scene keeps
 * GameInfo's listeners across loads. Listener writes every call into one shared list as the object
 * name and the parameter, so order across listeners can be compared.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class EventBusTests : GameTest
{
    class Listener : MonoBehaviour, IListener
    {
        public List<string> Calls;

        public void OnEvent(EVENT_TYPE Event_Type, Component Sender, object Param = null)
        {
            Calls.Add(gameObject.name + " " + Param);
        }
    }

    [Fact]
    public void ListenersAreCalledInOrderAndThoseOfAnUnloadedSceneAreSkippedThenPruned()
    {
        List<string> calls = new List<string>();
        List<Listener> listeners = new List<Listener>();
        foreach (string name in new[] { "first", "second", "third" })
        {
            Listener listener = new GameObject(name).AddComponent<Listener>();
            listener.Calls = calls;
            EventManager.Instance.AddListener(EVENT_TYPE.NOTE_CHANGE, listener);
            listeners.Add(listener);
        }
        // Only first and third survive the load; second is destroyed with the scene.
        Object.DontDestroyOnLoad(listeners[0]);
        Object.DontDestroyOnLoad(listeners[2]);
        EventManager.Instance.PostNotification(EVENT_TYPE.NOTE_CHANGE, null, 1);

        Application.LoadLevel("LevelMap");
        // The frame completes the load, so second is gone before the next post.
        Engine.Frame();
        EventManager.Instance.PostNotification(EVENT_TYPE.NOTE_CHANGE, null, 2);

        Assert.Equal(new[] { "first 1", "second 1", "third 1", "first 2", "third 2" }, calls);
        // Reads the private Listeners dictionary by reflection: two entries left shows the
        // destroyed listener was removed, not just skipped.
        IDictionary registered = (IDictionary)typeof(EventManager).GetField("Listeners", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(EventManager.Instance);
        Assert.Equal(2, ((IList)registered[EVENT_TYPE.NOTE_CHANGE]).Count);
    }

    [Fact]
    public void AManagerFoundInASceneKeepsTheListenersOfTheLastingGameInfoAcrossLoads()
    {
        // The manager is created as a plain scene object before GameInfo.Instance is first
        // touched.
        new GameObject("Events").AddComponent<EventManager>();
        Assert.NotNull(GameInfo.Instance);
        Engine.Frame();

        Load("StartMap");
        Program.Click("Play");
        // Reaching LevelMap shows that the Play click still reached GameInfo's listeners after the
        // load.
        Assert.Equal("LevelMap", Application.loadedLevelName);
    }
}
