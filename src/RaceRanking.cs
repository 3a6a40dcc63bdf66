/*
 * Ranks the player against the Target cars by waypoint progress, shows lap and position, and pays
 * the finish reward into saved "Money". Update counts the targets the player is strictly ahead of
 * by progressDistance, and rank is Target.Length + 1 minus that count. Example: with 3 targets and
 * 2 passed, the rank is 2 of 4. GameController.Awake assigns Player before this component starts.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class RaceRanking : MonoBehaviour
{

    GameController gameMenu;
    Vector3 relativePosition = new Vector3();

    public Transform Player;
    public Transform[] Target;



    Text RankingLabel;
    Text RLShadow;
    Text LLShadow;
    Text LapLabel;
    public Text RewardLabel;
    public GameObject RewardPanel;
    int PlayerRank;
    public int cur_Lap = 1;
    public int total_lap = 1;


    void Start()
    {
        RankingLabel = GameObject.Find("CarRankingLabel").GetComponent<Text>();
        // Each label's shadow Text is its first child, kept in step with the label.
        RLShadow = GameObject.Find("CarRankingLabel").transform.GetChild(0).GetComponent<Text>();
        LapLabel = GameObject.Find("LapLabel").GetComponent<Text>();
        LLShadow = GameObject.Find("LapLabel").transform.GetChild(0).GetComponent<Text>();
        gameMenu = GetComponent<GameController>();
        RewardPanel.SetActive(false);
    }

    /// <summary>
    /// Rank 1 goes through GameController.Finish, any other rank through Lose with the rank on a
    /// new line. The money is then added and saved.
    /// </summary>
    public void Finish()
    {
        RewardPanel.SetActive(true); 
        if (PlayerRank == 1)
        {
            gameMenu.Finish("You Win!");
        }
        else
        {
            gameMenu.Lose("You finished"+Environment.NewLine+PlayerRank);
        }
        int Reward = CalcMoney(PlayerRank);
        RewardLabel.text = "Rank " + PlayerRank + " = " + Reward;
        // GetInt returns 0 while no money has been saved yet.
        int Money = PlayerPrefs.GetInt("Money");
        Money += Reward;
        PlayerPrefs.SetInt("Money", Money);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Ranks 1 to 4 pay 500, 400, 300 and 150; any other value pays 0.
    /// </summary>
    int CalcMoney(int position)
    {
        int Money = 0;
            switch (position)
            {
                case (1):
                    Money = 500;
                    break;
                case (2):
                    Money = 400;
                    break;
                case (3):
                    Money = 300;
                    break;
                case (4):
                    Money = 150;
                    break;
            }

            return Money;
    }

    void Update()
    {
        UnityStandardAssets.Utility.WaypointProgressTracker PlayerTracker = Player.GetComponent<UnityStandardAssets.Utility.WaypointProgressTracker>();
        LapLabel.text = "Lap: " + cur_Lap + "/" + total_lap;
        LLShadow.text = "Lap: " + cur_Lap + "/" + total_lap;
       
        int position = 0;
        for (int i = 0; i < Target.Length; i++)
        {
            UnityStandardAssets.Utility.WaypointProgressTracker TargetTracker = Target[i].GetComponent<UnityStandardAssets.Utility.WaypointProgressTracker>();
            // Equal progress does not count as ahead, so a tie gives the player the lower rank.
            if (PlayerTracker.progressDistance > TargetTracker.progressDistance)
            {
                position++;
            }
            // Recomputed on every pass, so the value after the last target holds. With no targets
            // the loop never runs and PlayerRank keeps its previous value.
            PlayerRank = Target.Length + 1 - position;
            RankingLabel.text = "Position: " + PlayerRank + "/" + (Target.Length + 1);
            RLShadow.text = "Position: " + PlayerRank + "/" + (Target.Length + 1);
        }
        
    }




}
