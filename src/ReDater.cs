/*
 * Shows the current date as eight one-digit TextMeshPro labels, reads the digits back when
 * clicked, and loads the scene tied to the resulting yyyyMMdd number. Start fills the labels;
 * Click rebuilds the number from whatever the labels then show and hands it to LoadScene. The
 * object survives scene changes, and its sceneLoaded handler fetches the CursorChanger again after
 * each load, so Click needs a load to have happened first. LoadSceneAsync applies the same range
 * test to a partly different scene table and holds activation until EnableAsyncScene is called.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using TMPro;

public class ReDater : MonoBehaviour, IInteractive
{
    /// <summary>
    /// Date as a yyyyMMdd integer; set in Start, replaced by Click, and read by both scene loaders.
    /// </summary>
    private int date;
    public List<TextMeshPro> numbs;
    private string dater;
    /// <summary>
    /// Exclusive upper limit of the range that loads "today"; Start pins a clock at or past it to a
    /// value just below.
    /// </summary>
    private const int future_border_date = 20461102;
    private CursorChanger CursorCh;
    private AsyncOperation asyncLocLoaded;

    private void Awake()
    {
        // Keeping this object across scene loads keeps the sceneLoaded subscription below firing
        // in later scenes.
        DontDestroyOnLoad(this);

        SceneManager.sceneLoaded += OnSceneLoadedReDater;

        Cursor.visible = false;
    }

    void Start()
    {
        // The yyyyMMdd format gives eight digits for a four-digit year, so int.Parse succeeds and
        // each label gets one character.
        dater = DateTime.Now.ToString("yyyyMMdd");
        date = int.Parse(dater);

        if (date >= future_border_date)
        {
            // 20461101 is one less than the border, so the pinned value still lands inside the
            // "today" range tested in LoadScene.
            date = 20461101;
            dater = date.ToString();
        }


        // Labels are filled by position; more than eight labels would index past the string's
        // eight characters.
        for (int a = 0; a < numbs.Count; ++a)
            numbs[a].text = dater[a].ToString();
    }
    private void OnSceneLoadedReDater(Scene scene, LoadSceneMode mode)
    {
        // Runs after every scene load and needs a main camera with a RayCast whose Cursor carries
        // a CursorChanger, or this throws.
        CursorCh = Camera.main.GetComponent<RayCast>().Cursor.GetComponent<CursorChanger>();
    }
    void Update()
    {
        // Any Fire1 press hides the system pointer again.
        if (Input.GetButtonDown("Fire1"))
        {
            Cursor.visible = false;
        }
    }
    public void Click()
    {
        // Reads the labels in list order, so the list must run from the first year digit to the
        // last day digit.
        dater = "";

        foreach (var digit in numbs)
            dater += digit.text;

        // int.Parse throws FormatException if any label holds a non-digit or all are empty, and
        // the scene load below is then skipped.
        date = int.Parse(dater);

        // CursorCh comes only from the sceneLoaded handler and is null if no load has happened
        // since Awake.
        CursorCh.CursorMode(3);
        LoadScene();
    }

    private void LoadScene()
    {
        // Values from 20211101 up to, but not including, the border all load "today"; anything
        // else needs an exact match below. For example 12345678 is under the range and matches no
        // case, so it falls to "memoryloss".
        if (future_border_date > date && date >= 20211101)
        {
             SceneManager.LoadScene("today");
        }
        else
            switch (date)
            {
                case 19840215:
                    SceneManager.LoadScene("argue");
                    break;
                case 19840207:
                    SceneManager.LoadScene("relise");
                    break;
                case 19840121:
                    SceneManager.LoadScene("creating");
                    break;
                case 19831226:
                    SceneManager.LoadScene("helpwork");
                    break;
                case 19831222:
                    SceneManager.LoadScene("apteka");
                    break;
                case 19830625:
                    SceneManager.LoadScene("bestday");
                    break;
                case 19820508:
                    SceneManager.LoadScene("spectacul");
                    break;
                case 19820430:
                    SceneManager.LoadScene("hobby");
                    break;
                case 19820425:
                    SceneManager.LoadScene("tv");
                    break;
                case 19820412:
                    SceneManager.LoadScene("stars");
                    break;
                case 19810720:
                    SceneManager.LoadScene("firstmeet");
                    break;
                default:
                    SceneManager.LoadScene("memoryloss");
                    break;
            }
    }
    /// <summary>
    /// Uses the same range test and keys as LoadScene, but most listed keys map to
    /// "demonstrate_vers_end" here. Each branch clears allowSceneActivation, so the scene loads in
    /// the background and switches in only after EnableAsyncScene; the caller gets the operation to
    /// poll its progress.
    /// </summary>
    public AsyncOperation LoadSceneAsync()
    {
        if (future_border_date > date && date >= 20211101)
        {
            asyncLocLoaded = SceneManager.LoadSceneAsync("today");
            asyncLocLoaded.allowSceneActivation = false;
        }
        else
            switch (date)
            {
                case 19840215:
                    asyncLocLoaded = SceneManager.LoadSceneAsync("argue");
                    asyncLocLoaded.allowSceneActivation = false;
                    break;
                case 19840207:
                    asyncLocLoaded = SceneManager.LoadSceneAsync("demonstrate_vers_end");
                    asyncLocLoaded.allowSceneActivation = false;
                    break;
                case 19840121:
                    asyncLocLoaded = SceneManager.LoadSceneAsync("creating");
                    asyncLocLoaded.allowSceneActivation = false;
                    break;
                case 19831226:
                    asyncLocLoaded = SceneManager.LoadSceneAsync("demonstrate_vers_end");
                    asyncLocLoaded.allowSceneActivation = false;
                    break;
                case 19831222:
                    asyncLocLoaded = SceneManager.LoadSceneAsync("demonstrate_vers_end");
                    asyncLocLoaded.allowSceneActivation = false;
                    break;
                case 19830625:
                    asyncLocLoaded = SceneManager.LoadSceneAsync("demonstrate_vers_end");
                    asyncLocLoaded.allowSceneActivation = false;
                    break;
                case 19820508:
                    asyncLocLoaded = SceneManager.LoadSceneAsync("demonstrate_vers_end");
                    asyncLocLoaded.allowSceneActivation = false;
                    break;
                case 19820430:
                    asyncLocLoaded = SceneManager.LoadSceneAsync("demonstrate_vers_end");
                    asyncLocLoaded.allowSceneActivation = false;
                    break;
                case 19820425:
                    asyncLocLoaded = SceneManager.LoadSceneAsync("demonstrate_vers_end");
                    asyncLocLoaded.allowSceneActivation = false;
                    break;
                case 19820412:
                    asyncLocLoaded = SceneManager.LoadSceneAsync("demonstrate_vers_end");
                    asyncLocLoaded.allowSceneActivation = false;
                    break;
                case 19810720:
                    asyncLocLoaded = SceneManager.LoadSceneAsync("demonstrate_vers_end");
                    asyncLocLoaded.allowSceneActivation = false;
                    break;
                default:
                    asyncLocLoaded = SceneManager.LoadSceneAsync("memoryloss");
                    asyncLocLoaded.allowSceneActivation = false;
                    break;
            }
        // Also kept in asyncLocLoaded, which EnableAsyncScene reads.
        return asyncLocLoaded;
    }
    public void EnableAsyncScene()
    {
        // asyncLocLoaded is null until LoadSceneAsync has run, so calling this first throws.
        asyncLocLoaded.allowSceneActivation = true;
    }
}
