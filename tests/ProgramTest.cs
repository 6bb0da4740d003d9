using System;
using System.IO;
using UnityEngine;
using Xunit;

// Engine state is static: tests run one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the program in a folder of its own and drives it with the typed commands
public abstract class ProgramTest : IDisposable
{
    private readonly string previousFolder = Directory.GetCurrentDirectory();

    protected ProgramTest()
    {
        // A fresh empty folder per test, so relative paths such as LeaderBoard.txt start absent
        // unless the test writes one.
        Directory.SetCurrentDirectory(Directory.CreateTempSubdirectory("runner").FullName);
    }

    protected static GlobalVariableScript Global =>
        (GlobalVariableScript)GameObject.Find("PersistantGameObject").GetComponent("GlobalVariableScript");

    protected static string[] LeaderBoard => File.ReadAllLines("LeaderBoard.txt");

    protected static string Play(params string[] commands)
    {
        foreach (var command in commands)
        {
            Program.Command(command);
        }
        return Program.Screen();
    }

    protected static string Printed(Action action)
    {
        var previousOut = Console.Out;
        var console = new StringWriter();
        Console.SetOut(console);
        try
        {
            action();
        }
        finally
        {
            // Restored even when the action throws, so later output is not captured by a failed
            // test.
            Console.SetOut(previousOut);
        }
        return console.ToString();
    }

    public void Dispose()
    {
        // Restores the folder captured before the constructor changed it.
        Directory.SetCurrentDirectory(previousFolder);
    }
}
