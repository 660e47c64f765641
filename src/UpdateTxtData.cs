/*
 * On Awake, downloads a text file from UrlPath with a coroutine, decodes the bytes as UTF-8 and
 * stores the text in a static field for other code to read.
 */
using System;
using System.Collections;
using UnityEngine;

public class UpdateTxtData : MonoBehaviour
{
    public string UrlPath= "http://updates.example/sqrsxtUpdate/UpdateContext/UpdateData.txt";

    /// <summary>
    /// This stays null until the download coroutine has finished.
    /// </summary>
    public static string _updateTxtDataStr;
    
    [Obsolete]
    void Awake()
    {
        StartCoroutine(LoadUpdateTxtData());
      
    }

    [Obsolete]
    IEnumerator LoadUpdateTxtData()
    {
        WWW www = new WWW(UrlPath);
        yield return  www;
        if (www.isDone == false)
        {
            yield break;
        }

        byte[] byt= www.bytes;
        // The raw bytes are decoded as UTF-8 before the text is stored.
        string StringMessage = new System.Text.UTF8Encoding().GetString(byt);

        _updateTxtDataStr = StringMessage;

        Debug.Log("***************************StringMessage：" +StringMessage);
    }
}
