// Stand-in for the Wwise sound engine: it keeps the banks it is handed and prints each posted
// event instead of playing it.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AkSoundEngine
{
    public static readonly List<byte[]> Banks = new List<byte[]>();

    public static void PostEvent(uint eventId, GameObject gameObject) => Console.WriteLine("Sound event " + eventId + " on " + gameObject.name);
}
