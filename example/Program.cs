// Does the host's part: loads the plugin as the mod loader does, then plays the game from standard
// input. "pickup KIND" spawns a pickup; any other line is typed into the game's console.
using HighItemVizability;
using RoR2;
using System;
using UnityEngine;

HIVClass plugin = new GameObject("BepInEx_Manager").AddComponent<HIVClass>();
plugin.Awake();
plugin.Start();

float x = 0;
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ');
    if (words[0] != "pickup")
    {
        GameConsole.Run(line);
        continue;
    }
    GenericPickupController pickup = PickupSpawner.Spawn(words.Length > 1 ? words[1] : "", new Vector3(x += 2, 0, 0));
    LineRenderer beam = plugin.lineRender;
    Console.WriteLine($"Beam {beam.startColor} from {beam.GetPosition(0)} to {beam.GetPosition(1)}, {beam.startWidth} wide to {beam.endWidth}; wait {pickup.waitDuration}");
}
