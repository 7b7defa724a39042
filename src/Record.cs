/*
 * Fetches and posts score records over HTTP through coroutines on a static instance set in Start.
 * A download parses a comma-separated reply into integers and passes the caller the entry for the
 * last selected black hole.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Record :MonoBehaviour
{
    public static Record instance;

    private void Start()
    {
        instance = this;
    }
    /// <summary>
    /// вернет результат в колбэк
    /// </summary>
    public void DownloadRecord(System.Action<int> callback)
    {
        StartCoroutine(DownloadRecordCoroutine((int[] scores) =>
           {
               // Black hole id 1 reads index 0.
               callback(scores[UserData.Instance.lastSelectedBlackHoleID - 1]);
           }));
    }
    public void UploadRecord(int level, int score)
    {
        StartCoroutine(UploadRecordCoroutine(level, score));
    }


    IEnumerator DownloadRecordCoroutine(System.Action<int[]> callback)
    {
        WWW response = new WWW("http://records.example/getrecord.php");
        yield return response;
        // On an empty reply the caller's callback is never called.
        if (response.text != string.Empty)
        {
            string[] split = response.text.Split(',');
            // The last piece is dropped, as for a reply ending in a comma: "10,20," splits into
            // three pieces and yields [10, 20].
            int[] values = new int[split.Length - 1];
            for (int i = 0; i < split.Length - 1; i++)
            {
                // A non-numeric piece throws FormatException, which ends the coroutine without a
                // callback.
                values[i] = System.Convert.ToInt32(split[i]);
            }
            callback(values);
        }
    }

    IEnumerator UploadRecordCoroutine(int level, int score)
    {
        WWWForm request = new WWWForm();
        request.AddField("level", level);
        request.AddField("score", score);
        WWW response = new WWW("http://records.example/setrecord.php", request);

        Debug.Log(string.Format("REQUEST >> level = {0}, scores = {1}", level, score));
        // The reply is awaited but never read.
        yield return response;
    }
}
