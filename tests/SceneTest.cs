using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays in a new scene of the stand-in, stepped at a fixed frame.
public abstract class SceneTest
{
    protected const float Frame = 1f / 60f;

    protected SceneTest()
    {
        SceneManager.LoadScene("Arena");
    }

    protected static void Run(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / Frame); i++)
        {
            Engine.Tick(Frame);
        }
    }
}
