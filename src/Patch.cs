/*
 * Checks at startup whether a newer build is published and decides when the title menu may take
 * input. Update starts one web request through the GetLastUpdate coroutine on its first frame. If
 * the reply is a larger number than patchId, the update panel is shown; otherwise the coroutine
 * raises MenuNavigation.canMenu. FixedUpdate is the fallback: after 181 fixed steps it raises
 * canMenu unless an update is pending, so a failed or slow request does not lock the menu. While
 * an update is pending, confirm opens the download page and quits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class Patch : MonoBehaviour
{
    /// <summary>
    /// Build number of this copy, compared with the integer the server returns.
    /// </summary>
    public int patchId;

    public bool checkDone;
    public int giveMenuAccess;
    public bool readyToUpdate;
    
    //objects
    public GameObject VersionUpdate_background;
    public GameObject VersionUpdate_textBox;
    public GameObject VersionUpdate_text;

    private void Start()
    {
        checkDone = false;
        readyToUpdate = false;
        giveMenuAccess = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (!checkDone)
        {
            StartCoroutine(GetLastUpdate(patchId));
            checkDone = true;
        }

        if (readyToUpdate && !MenuNavigation.canMenu)
        {
            if (Input.GetKeyDown("return") || Input.GetKeyDown("space") || InputManager.Get("Start")  || InputManager.Get("Valid"))
            {
                // Linux players request a Linux-specific download; the game quits after handing
                // the page to the browser.
                if (Application.platform == RuntimePlatform.LinuxPlayer)
                {
                    Application.OpenURL("https://updates.example/game_versions.php?getLatest&linux=1");
                }
                else
                {
                    Application.OpenURL("https://updates.example/game_versions.php?getLatest");
                }

                Application.Quit();
            }
        }
    }

    void FixedUpdate()
    {
        // Counts from 0 up to 181; at the default 0.02 s step the menu unlocks after about 3.6 s
        // if the check has not answered.
        if (giveMenuAccess <= 180)
        {
            giveMenuAccess++;
        }
        else
        {
            if (!MenuNavigation.canMenu && !readyToUpdate)
            {
                MenuNavigation.canMenu = true;
            }
        }
    }

    IEnumerator GetLastUpdate(int patchId)
    {
        using (UnityWebRequest webRequest = UnityWebRequest.Get("https://updates.example/game_versions.php"))
        {
            yield return webRequest.SendWebRequest();
            switch (webRequest.result)
            {
                case UnityWebRequest.Result.Success:
                    int lastPatchId = int.Parse(webRequest.downloadHandler.text);
                    if (patchId < lastPatchId)
                    {
                        VersionUpdate_background.SetActive(true);
                        VersionUpdate_textBox.SetActive(true);
                        VersionUpdate_text.SetActive(true);
                        readyToUpdate = true;
                        Debug.Log("new version " + patchId + " -> " + lastPatchId);
                    }
                    else
                    {
                        Debug.Log("up to date");
                        MenuNavigation.canMenu = true;
                    }

                    break;
                // Failures change nothing here, so the FixedUpdate timer is what unlocks the menu.
                case UnityWebRequest.Result.ConnectionError:
                case UnityWebRequest.Result.DataProcessingError:
                case UnityWebRequest.Result.ProtocolError:
                case UnityWebRequest.Result.InProgress:
                    break;
            }
        }
    }
}
