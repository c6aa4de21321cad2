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

    // A patty from the station cooked on both sides on the grill.
    protected static void CookPatty() =>
        Run("wait 1", "move \"Patty(Clone)\" -5 0.2 0", "wait 5.1", "turn \"Patty Controller\" 0 0 180", "wait 5.1");

    protected static OrderHolder Holder => Script<OrderHolder>("OrderHolder");
}
