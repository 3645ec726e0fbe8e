/*
 * Runs the menus and levels from the canvas it sits on. Panel prefabs are loaded from Resources on
 * first use, cached by name and brought to the front each time they are shown. A level is a pair
 * of objects, its own scene and the shared button bar, and both are replaced whole on each load.
 * Progress is kept in PlayerPrefs: levelNumber is the highest unlocked level (default 1) and
 * goldNumber is the gold, spent five at a time to skip a level and earned five per rewarded ad.
 * Listeners added here are always cleared first, so opening a panel again never stacks duplicate
 * handlers.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 游戏控制器: on the root canvas. Shows the panels, loads the levels and keeps the gold and the highest
/// unlocked level in PlayerPrefs.
/// </summary>
public class GameController : MonoBehaviour
{
    /// <summary>
    /// Points at the last GameController to run Awake.
    /// </summary>
    public static GameController GC;
    /// <summary>
    /// Set by every method that opens a panel over the level, and cleared on each level load, by
    /// the closing methods and after a gold ad.
    /// </summary>
    public bool isPause;

    private AudioSource audioSource;
    private AudioClip clickClip;
    // Panels are made from their prefab the first time they are shown, then kept.
    private Dictionary<string, GameObject> scenes = new Dictionary<string, GameObject>();
    /// <summary>
    /// The running level's instance, or null before any level has been loaded; RetryBtn and
    /// SelectLevelClosedBtn depend on this.
    /// </summary>
    private GameObject levelGO;
    private GameObject levelButtonGO;
    /// <summary>
    /// The current level number; it feeds retry, the Hint sprite name and the unlock check.
    /// </summary>
    private int level;
    // The locked level picked in the level picker, played after an ad without unlocking it.
    private int tryPlayLevel;
    /// <summary>
    /// Created by the first GetVlome call and then reused, so the microphone is started only once.
    /// </summary>
    private AudioClip micClip;

    private void Awake()
    {
        GC = this;
        audioSource = gameObject.AddComponent<AudioSource>();
        clickClip = Resources.Load<AudioClip>("Click");
    }

    void Start()
    {
        ShowScene("StartScene");
    }

    GameObject ShowScene(string name)
    {
        if (!scenes.TryGetValue(name, out GameObject scene))
        {
            // Parented to the canvas so the panel draws with the rest of the UI.
            scene = Instantiate(Resources.Load<GameObject>(name), transform);
            scenes[name] = scene;
        }
        scene.SetActive(true);
        // Making it the last child draws it above the level and any other panel, which includes a
        // cached panel that is opened again.
        scene.transform.SetSiblingIndex(transform.childCount - 1);
        return scene;
    }

    void HideScene(string name)
    {
        // Hiding a panel that was never shown does nothing.
        if (scenes.TryGetValue(name, out GameObject scene))
        {
            scene.SetActive(false);
        }
    }

    void LoadLevel(int n)
    {
        if (levelGO != null)
        {
            // Hidden at once so that the new level's scripts find only their own objects by name.
            levelGO.SetActive(false);
            Destroy(levelGO);
            Destroy(levelButtonGO);
        }
        // Every load unpauses, whichever panel triggered it.
        isPause = false;
        level = n;
        levelGO = Instantiate(Resources.Load<GameObject>("Level" + n + "Scene"), transform);
        // Created after the level so that, as the later child, the button bar draws on top of it.
        levelButtonGO = Instantiate(Resources.Load<GameObject>("LevelButtonScene"), transform);
    }

    void UnlockNextLevel()
    {
        // This only ever raises the value. Winning level 3 with 2 or 3 stored saves 4, but
        // replaying level 3 with 7 stored leaves 7.
        if (PlayerPrefs.GetInt("levelNumber", 1) <= level)
        {
            PlayerPrefs.SetInt("levelNumber", level + 1);
        }
    }

    void LoadNextLevel()
    {
        // After the last level there is no next one, so the picker opens over the finished level
        // instead.
        if (level < 40)
        {
            LoadLevel(level + 1);
        }
        else
        {
            ShowScene("SelectLevelScene");
        }
    }

    public void playOnClik()
    {
        audioSource.PlayOneShot(clickClip);
    }

    public void StartBtn(GameObject startScene)
    {
        playOnClik();
        startScene.SetActive(false);
        ShowScene("SelectLevelScene");
    }

    public void MoreGameBtn(GameObject startScene)
    {
        playOnClik();
        ShowScene("MoreGameScene");
    }

    public void MoreGameClosedBtn(GameObject moreGameScene)
    {
        playOnClik();
        moreGameScene.SetActive(false);
    }

    public void ProductionTeamBtn(GameObject startScene)
    {
        playOnClik();
        ShowScene("ProductionTeamScene");
    }

    public void ProductionTeamClosedBtn(GameObject productionTeamScene)
    {
        playOnClik();
        productionTeamScene.SetActive(false);
    }

    public void AddButtonListener(GameObject selectLevelScene)
    {
        int levelNumber = PlayerPrefs.GetInt("levelNumber", 1);
        for (int i = 1; i <= 40; i++)
        {
            // Copied on each pass so that every listener keeps its own level number instead of the
            // loop's final value.
            int n = i;
            // Transform.Find returns null for a missing path, so each of the 40 buttons must sit
            // exactly here.
            Transform levelButtonTF = selectLevelScene.transform.Find("LevelScrollRect/Content/Level" + n + "Button");
            Button levelButton = levelButtonTF.GetComponent<Button>();
            // Cleared because the picker is set up again after levels unlock, and a button that
            // was locked may now be playable.
            levelButton.onClick.RemoveAllListeners();
            // With 3 stored, buttons 4 to 40 show the Lock overlay.
            levelButtonTF.Find("Lock").gameObject.SetActive(n > levelNumber);
            if (n <= levelNumber)
            {
                levelButton.onClick.AddListener(() =>
                {
                    playOnClik();
                    selectLevelScene.SetActive(false);
                    HideScene("StartScene");
                    LoadLevel(n);
                });
            }
            else
            {
                levelButton.onClick.AddListener(() =>
                {
                    playOnClik();
                    // The locked level is only remembered here; TryPlayBtn loads it after the ad.
                    tryPlayLevel = n;
                    ShowScene("TryPlayScene");
                });
            }
        }
    }

    public void SelectLevelClosedBtn(GameObject selectLevelScene)
    {
        playOnClik();
        selectLevelScene.SetActive(false);
        // If a level is loaded behind the picker, closing it resumes that level; if none is, the
        // start screen comes back.
        if (levelGO != null)
        {
            isPause = false;
        }
        else
        {
            ShowScene("StartScene");
        }
    }

    /// <summary>
    /// Hides a panel and resumes the level, unless the level picker is still showing. The panels' own close
    /// buttons play the click sound.
    /// </summary>
    public void CloseScene(GameObject scene)
    {
        scene.SetActive(false);
        // A picker that was never opened is not in the cache, so it counts as closed.
        isPause = scenes.TryGetValue("SelectLevelScene", out GameObject selectLevelScene) && selectLevelScene.activeSelf;
    }

    public void PauseBtn()
    {
        playOnClik();
        isPause = true;
        ShowScene("PauseScene");
    }

    public void RetryBtn(GameObject scene)
    {
        playOnClik();
        scene.SetActive(false);
        // Reloads the current level from its prefab, so everything in it starts over.
        LoadLevel(level);
    }

    public void SelectLevelBtn(GameObject scene)
    {
        playOnClik();
        scene.SetActive(false);
        ShowScene("SelectLevelScene");
    }

    public void NextLevelBtn(GameObject winScene)
    {
        playOnClik();
        winScene.SetActive(false);
        LoadNextLevel();
    }

    public void ShowWinScene(string message)
    {
        isPause = true;
        // Unlocking happens before the panel shows, so progress is saved even if the player then
        // leaves through another button.
        UnlockNextLevel();
        ShowScene("WinScene").transform.Find("MessageText").GetComponent<Text>().text = message;
    }

    public void ShowLoseScene()
    {
        // The default message is read from the prefab asset, not from the cached panel, so an
        // earlier custom message does not carry over.
        ShowLoseScene(Resources.Load<GameObject>("LoseScene").transform.Find("MessageText").GetComponent<Text>().text);
    }

    public void ShowLoseScene(string message)
    {
        isPause = true;
        GameObject loseScene = ShowScene("LoseScene");
        loseScene.transform.Find("MessageText").GetComponent<Text>().text = message;
        Button retryButton = loseScene.transform.Find("Buttons/RetryButton").GetComponent<Button>();
        // The retry listener is replaced each time, so one click reloads the level only once.
        retryButton.onClick.RemoveAllListeners();
        retryButton.onClick.AddListener(() => RetryBtn(loseScene));
    }

    public void SkipLevelBtn()
    {
        playOnClik();
        isPause = true;
        // At least 5 gold is needed to skip; with 4, the no-gold panel offers an ad instead.
        ShowScene(PlayerPrefs.GetInt("goldNumber", 0) >= 5 ? "SkipLevelScene" : "SkipLevelNoGoldScene");
    }

    public void SkipLevelBtn(GameObject skipLevelScene)
    {
        playOnClik();
        skipLevelScene.SetActive(false);
        // There is no gold check here: the panel is reached only through SkipLevelBtn(), which
        // requires 5 or more.
        UpdateGoldText(-5);
        UnlockNextLevel();
        LoadNextLevel();
    }

    public void SkipLevelNoGoldBtn(GameObject skipLevelNoGoldScene)
    {
        playOnClik();
        // The skip happens inside the reward callback, so it runs only once the ad reports that it
        // was watched.
        Ads.RewardedVideo.Show(() =>
        {
            skipLevelNoGoldScene.SetActive(false);
            UnlockNextLevel();
            LoadNextLevel();
        });
    }

    public void TryPlayBtn(GameObject tryPlayScene)
    {
        playOnClik();
        Ads.RewardedVideo.Show(() =>
        {
            tryPlayScene.SetActive(false);
            HideScene("SelectLevelScene");
            HideScene("StartScene");
            // The locked level is played without unlocking it.
            LoadLevel(tryPlayLevel);
        });
    }

    public void GoldPlusBtn()
    {
        playOnClik();
        GoldAdvertising();
    }

    public void GoldAdvertising()
    {
        // Play stays paused during the ad and resumes in the reward callback.
        isPause = true;
        Ads.RewardedVideo.Show(() =>
        {
            UpdateGoldText(5);
            isPause = false;
        });
    }

    public void HintBtn()
    {
        playOnClik();
        isPause = true;
        GameObject hintScene = ShowScene("HintScene");
        // Each level has its own hint image, for example Hint7 for level 7.
        hintScene.transform.Find("HintImage").GetComponent<Image>().sprite = Resources.Load<Sprite>("Hint" + level);
        Button closeButton = hintScene.transform.Find("Buttons/CloseButton").GetComponent<Button>();
        closeButton.onClick.RemoveAllListeners();
        closeButton.onClick.AddListener(() =>
        {
            // CloseScene decides whether the level resumes, based on whether the picker is still
            // open.
            CloseScene(hintScene);
            playOnClik();
        });
    }

    public void UpdateGoldText(int delta)
    {
        // Adds delta to the stored total and saves it, then updates the label. For example, 12
        // with a delta of -5 becomes 7.
        int gold = PlayerPrefs.GetInt("goldNumber", 0) + delta;
        PlayerPrefs.SetInt("goldNumber", gold);
        LevelButtonScene.goldText.text = gold.ToString();
    }

    /// <summary>
    /// The microphone's loudness: 99 times the largest of the last 128 samples, 0 before there are 128.
    /// </summary>
    public float GetVlome()
    {
        if (micClip == null)
        {
            // Records in a loop into a one-second ring buffer at 44100 Hz from the default device,
            // which is the null name.
            micClip = Microphone.Start(null, true, 1, 44100);
        }
        // Reads the 128 samples just behind the write position. Just after the buffer wraps, for
        // example at position 100, the offset is -28 and 0 is returned for that call.
        int offset = Microphone.GetPosition(null) - 128;
        if (offset < 0)
        {
            return 0;
        }
        float[] samples = new float[128];
        micClip.GetData(samples, offset);
        float max = 0;
        foreach (float sample in samples)
        {
            // Only positive peaks count, so a signal that is only ever negative reads as 0.
            if (sample > max)
            {
                max = sample;
            }
        }
        // A full-scale sample of 1.0 gives 99, and 0.5 gives 49.5.
        return max * 99;
    }
}
