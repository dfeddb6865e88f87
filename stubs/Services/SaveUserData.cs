// Plain stand-in for the user-data server (logs what it would send; no network).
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
    public static void SendToServer(UnityUserData data)
    {
        Debug.Log("SaveUserData: would send uid=" + data.uid + " pushToken=" + data.pushToken);
    }
}
