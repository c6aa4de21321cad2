using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Builds the example's kitchen for each test, runs the player's commands and keeps what is logged.
public abstract class KitchenTest
{
    protected readonly List<string> log = new List<string>();

    protected KitchenTest()
    {
        Kitchen.Build();
        Application.logMessageReceived += (message, stackTrace, type) => log.Add(message);
    }

    protected static string Run(params string[] lines) => string.Join("\n", lines.Select(Kitchen.Run));

    protected static T Script<T>(string name) => Kitchen.Named(name).GetComponent<T>();

    protected static OrderHolder Holder => Script<OrderHolder>("OrderHolder");
}
