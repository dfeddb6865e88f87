// Plain stand-in for the user-data server (logs what it would send; no network).
using System.Collections.Generic;
using UnityEngine;

public class UnityUserData
{
    public string uid;
    public string pushToken;

    public UnityUserData(string uid, string pushToken)
    {
        this.uid = uid;
        this.pushToken = pushToken;
    }
}

public static class SaveUserData
{
    // Host-side: everything sent, in order.
    public static readonly List<UnityUserData> Sent = new List<UnityUserData>();

    static SaveUserData() { Host.OnReset += () => Sent.Clear(); }

    public static void SendToServer(UnityUserData data)
    {
        Sent.Add(data);
        Debug.Log("SaveUserData: would send uid=" + data.uid + " pushToken=" + data.pushToken);
    }
}
