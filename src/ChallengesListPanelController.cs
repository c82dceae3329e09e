/*
 * Builds a snapping scroll list with one challenge item per finished level plus one for the next
 * unplayed level, then brings that next level into view. Awake fills the list before Start runs,
 * so the page indexes exist when Start subscribes to page changes and schedules the first scroll.
 * Each page change focuses the item whose child index matches the page and unfocuses all the
 * others. OnDisable removes the same handler that Start added.
 */
using UnityEngine;
using UnityEngine.UI.Extensions;

public class ChallengesListPanelController : MonoBehaviour
{
    public GameObject scrollSnap;
    public Transform scrollSnapContent;
    public GameObject sampleListItem;

    /// <summary>
    /// Zero-based index of the appended next-level item, which is always the last child;
    /// PopulateList sets it and ScrollToStartPage reads it.
    /// </summary>
    private int nextLevelIndex;

    void Awake()
    {
        PopulateList();
    }

    void Start()
    {
        Singleton<UIManager>.Instance.ShowCoinStat();

        // Invoke looks up the method by its string name, so renaming ScrollToStartPage would
        // quietly stop the initial scroll.
        Invoke("ScrollToStartPage", 0.2f);

        scrollSnap.GetComponent<ScrollSnap>().onPageChange += OnItemChanged;
    }

    void OnDisable()
    {
        scrollSnap.GetComponent<ScrollSnap>().onPageChange -= OnItemChanged;
    }

    void ScrollToStartPage()
    {
        scrollSnap.GetComponent<ScrollSnap>().ChangePage(nextLevelIndex);
    }

    void OnItemChanged(int itemIndex)
    {
        // Child order matches page order because PopulateList adds items in level order, so child
        // index i lines up with page index i.
        for (int i=0; i<scrollSnapContent.transform.childCount; i++)
        {
            Transform child = scrollSnapContent.transform.GetChild(i);
            ChallengeListItem challengeListItem = child.GetComponent<ChallengeListItem>();

            if (itemIndex == i)
            {
                challengeListItem.OnFocus();
            }
            else
            {
                challengeListItem.OnLostFocus();
            }
        }
    }

    void PopulateList()
    {
        SokobanLevels finishedLevels = PuzzleLoader.GetFinishedLevelsCollection();

        // Makes sure the next-level map is saved before it is read on the following line.
        if (!PlayerPrefs.HasKey(Constants.PrefKeySokobanNextLevel))
        {
            PuzzleLoader.LoadNextSokobanLevel();
        }

        string levelMap = PlayerPrefs.GetString(Constants.PrefKeySokobanNextLevel);
        // The name is the finished count taken before Add, which is also the new item's zero-based
        // index; for example, 3 finished levels give the name "3".
        SokobanLevels.Level nextLevel = new SokobanLevels.Level (string.Format("{0}", finishedLevels.levels.Length), levelMap);

        finishedLevels.Add(nextLevel);

        int numTotalChallenges;
        // When no saved total exists, the total is the size of the full level collection.
        if (!PlayerPrefs.HasKey(Constants.PrefKeyNumTotalChallenges))
        {
            numTotalChallenges = PuzzleLoader.GetAllLevelsCollection().levels.Length;
        }
        else
        {
            numTotalChallenges = PlayerPrefs.GetInt(Constants.PrefKeyNumTotalChallenges);
        }

        int numItems = finishedLevels.levels.Length;
        for (int i = 0; i < numItems; i++)
        {
            GameObject item = Instantiate(sampleListItem);
            item.transform.SetParent(scrollSnapContent.transform);

            ChallengeListItem listItem = item.GetComponent<ChallengeListItem>();
            listItem.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            // For example, i = 0 with 50 total challenges shows "Challenge 1/50".
            listItem.idText.text = string.Format ("Challenge {0}/{1}", i+1, numTotalChallenges);
            listItem.mapLevel = finishedLevels.levels[i];
            listItem.levelIndex = i;
        }

        // With 3 finished levels plus the appended one, numItems is 4 and the start page is 3.
        nextLevelIndex = numItems - 1;
    }

    public void OnButtonClose()
    {
        Singleton<UIManager>.Instance.CloseChallengesList();
        Singleton<SoundManager>.Instance.PlaySfx(Singleton<SoundManager>.Instance.buttonClickSound);
    }
}
