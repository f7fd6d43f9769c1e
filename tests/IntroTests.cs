/*
 * Plays the intro cut-scene of scene 2 frame by frame and checks the subtitles and which level
 * follows. Play builds the scene and records the subtitle text after every frame. It stops when
 * scene 2 is left or 900 frames pass, then returns that list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

public class IntroTests : Scene
{
    static List<string> Play(int level)
    {
        PlayerPrefs.SetInt("CurrentLevel", level);
        Text t = null;
        // The callback builds the scene's objects; the loop below then runs frames while scene 2
        // stays loaded.
        Engine.LoadScene(2, () =>
        {
            var i = Make<LevelStartAnimation>().transform;
            // Creates a child of the animation object by name, placed on the x axis.
            GameObject C(string n, float x = 0) { var g = new GameObject(n); g.transform.parent = i; g.transform.position = Vector3.right * x; return g; }
            C("Farmer", 8).AddComponent<NavMeshAgent>().gameObject.AddComponent<Animator>();
            Make<TweenPosition>().transform.parent = C("Player").AddComponent<NavMeshAgent>().transform;
            C("FarmerDest", 18); C("PlayerDest", 7);
            // Each dialogue clip lasts one second.
            foreach (var n in new[] { "PlayerReachedDialogue", "FarmerReachedDialogue" }) C(n).AddComponent<AudioSource>().clip = new AudioClip { length = 1 };
            var m = Make<AnimalGameManager>("AnimalGameManager"); m.Subtitles = t = Make<Text>();
            m.Dialog1 = new[] { "a1", "a2", "a3" }; m.Dialog2 = new[] { "b1", "b2", "b3" };
        });
        var s = new List<string>();
        // The 900 cap stops the loop if the scene never moves on.
        while (Application.loadedLevel == 2 && s.Count < 900) { Engine.Frame(); s.Add(t.text); }
        return s;
    }


    [Fact]
    public void PlayerMeetsFarmerDialogueIsTypedAndTheDriveLoads()
    {
        var s = Play(1);
        Assert.Contains("a1", s); Assert.Contains("b1", s); Assert.Contains("LoadLevel 3", Log.ToString());
        // Level 3 must show only a3, never b3, and reach scene 3 within 260 frames.
        s = Play(3);
        Assert.Contains("a3", s); Assert.DoesNotContain("b3", s);
        Assert.True(s.Count < 260); Assert.Equal(3, Application.loadedLevel);
    }
}
