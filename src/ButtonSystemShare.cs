/*
 * Offers a button an OnClick target and share helpers whose bodies are empty, so a click does
 * nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using VoxelBusters.NativePlugins;

public class ButtonSystemShare : MonoBehaviour
{
    public void OnClick()
    {
    }

    private void ShareURLUsingShareSheet(string url, string text)
    {
    }

    private void FinishedSharing(eShareResult result)
    {
    }
}
