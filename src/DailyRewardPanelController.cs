/*
 * Shows a daily reward panel whose rows list rewards for consecutive streak lengths and highlight
 * the current streak. Start resets the buttons, then InitDaysInARowList picks the active row from
 * the saved streak and fills every row through UpdateRow, which asks DailyRewardManager for each
 * value. Collecting dims the active row, then either bursts coins or fires
 * "UnlockRandomCharacter", and afterwards consumes the reward. Continue starts a new game, and
 * Close shows the second game-over panel only when the game is over.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class DailyRewardPanelController : MonoBehaviour
{
    public GameObject closeButton;
    public GameObject collectButton;
    public GameObject continueButton;
    public GameObject[] rows;

    private int activeRowIndex;

    void Start()
    {
        Singleton<UIManager>.Instance.ShowCoinStat();

        collectButton.SetActive(true);
        continueButton.SetActive(false);
        closeButton.SetActive(true);

        InitDaysInARowList();
    }

    void InitDaysInARowList()
    {
        // With no saved streak, this defaults to 2.
        int lastDaysInARow = PlayerPrefs.GetInt(Constants.PrefKeyLastDailyRewardDaysInARow, 2);

        // Streaks up to 2 map to row 0, 3 maps to row 1, and 4 or more map to row 2, so
        // rows.Length must be at least 3. For example, a streak of 5 gives row 2, and rows 0..3
        // show 3, 4, 5 and 6 days.
        if (lastDaysInARow < 2)
        {
            activeRowIndex = 0;
        }
        else if (lastDaysInARow >= 2 && lastDaysInARow < 4)
        {
            activeRowIndex = lastDaysInARow - 2;
        }
        else
        {
            activeRowIndex = 2;
        }

        // Rows before the active one are past streaks and are drawn dark at 0.3 alpha.
        for (int i = (activeRowIndex - 1); i >= 0; i--)
        {
            rows[i].GetComponent<RawImage>().color = new Color(16.0f/255.0f, 16.0f/255.0f, 16.0f/255.0f, 192.0f/255.0f);
            rows[i].GetComponent<CanvasGroup>().alpha = 0.3f;
            UpdateRow(rows[i], lastDaysInARow + i - activeRowIndex);
        }

        // activeRowIndex is at least 0 for every branch above, so the active row is always
        // highlighted in orange.
        if (activeRowIndex >= 0)
        {
            rows[activeRowIndex].GetComponent<RawImage>().color = new Color(242.0f/255.0f, 128.0f/255.0f, 8.0f/255.0f, 240.0f/255.0f);
            rows[activeRowIndex].GetComponent<CanvasGroup>().alpha = 1.0f;
            UpdateRow(rows[activeRowIndex], lastDaysInARow);
        }

        // Rows after the active one are upcoming streaks, drawn dark but fully opaque; the
        // Mathf.Max start keeps the index from going negative.
        for (int i = Mathf.Max(activeRowIndex+1, 0); i < rows.Length; i++)
        {
            rows[i].GetComponent<RawImage>().color = new Color(16.0f/255.0f, 16.0f/255.0f, 16.0f/255.0f, 192.0f/255.0f);
            rows[i].GetComponent<CanvasGroup>().alpha = 1.0f;
            UpdateRow(rows[i], lastDaysInARow + i - activeRowIndex);
        }
    }

    void UpdateRow(GameObject row, int daysInARowValue)
    {
        int rewardValue = Singleton<GameManager>.Instance.GetComponent<DailyRewardManager>().GetDailyRewardValue(daysInARowValue);

        // A negative reward value is shown as "????" with the coin icon hidden.
        if (rewardValue < 0)
        {
            row.transform.Find("RewardValueText").GetComponent<Text>().text = "????";
            row.transform.Find("CoinImage").gameObject.SetActive(false);
        }
        else
        {
            row.transform.Find("RewardValueText").GetComponent<Text>().text = string.Format("{0}", rewardValue);
            row.transform.Find("CoinImage").gameObject.SetActive(true);
        }

        row.transform.Find("DaysInARowText").GetComponent<Text>().text = string.Format("{0} Days in a Row", daysInARowValue);
    }

    public void OnButtonCollectDailyReward()
    {
        collectButton.SetActive(false);
        closeButton.SetActive(false);

        rows[activeRowIndex].GetComponent<RawImage>().color = new Color(16.0f/255.0f, 16.0f/255.0f, 16.0f/255.0f, 192.0f/255.0f);
        rows[activeRowIndex].GetComponent<CanvasGroup>().alpha = 0.3f;

        // This read defaults to 1 when the key is missing, unlike the default of 2 in
        // InitDaysInARowList.
        int daysInARow = PlayerPrefs.GetInt(Constants.PrefKeyLastDailyRewardDaysInARow, 1);
        int rewardValue = Singleton<GameManager>.Instance.GetComponent<DailyRewardManager>().GetDailyRewardValue(daysInARow);

        // A positive reward bursts coins and offers Continue; zero or less hides all UI and raises
        // the unlock event instead. Collect and Close are already hidden in both cases.
        if (rewardValue > 0)
        {
            Singleton<UIManager>.Instance.BurstCoins(rewardValue);

            continueButton.SetActive(true);
        }
        else
        {
            Singleton<UIManager>.Instance.HideAll();
            EventManager.TriggerEvent("UnlockRandomCharacter");
        }

        // The reward is consumed after either branch has run.
        Singleton<GameManager>.Instance.GetComponent<DailyRewardManager>().ConsumeDailyReward();

        Singleton<SoundManager>.Instance.PlaySfx(Singleton<SoundManager>.Instance.buttonClickSound);
    }

    public void OnButtonContinue()
    {
        Singleton<GameManager>.Instance.NewGame();
        Singleton<SoundManager>.Instance.PlaySfx(Singleton<SoundManager>.Instance.buttonClickSound);
    }

    public void OnButtonClose()
    {
        Singleton<UIManager>.Instance.CloseDailyReward();
        if (Singleton<GameManager>.Instance.isGameOver)
            Singleton<UIManager>.Instance.ShowGameOver2();
        Singleton<SoundManager>.Instance.PlaySfx(Singleton<SoundManager>.Instance.buttonClickSound);
    }
}
