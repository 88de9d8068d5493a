/*
 * Keeps a high-score list that persists across scenes and shows the top ten in two text columns,
 * ranks 1 to 5 and 6 to 10, with dashes for empty ranks.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class ScoreboardUI : Singleton<ScoreboardUI>
{
    [SerializeField]
    private TextMeshProUGUI scoreText1;
    [SerializeField]
    private TextMeshProUGUI scoreText2;

    private readonly List<int> _scores = new();

    public void AddScore(int score)
    {
        // The list holds at most 11 entries. Once it is full, the new score replaces index 10,
        // which after the descending sort is the lowest, so a score below all of them ends up just
        // past the shown top ten.
        if (_scores.Count < 11)
        {
            _scores.Add(score);
        }
        else
        {
            _scores[10] = score;
        }

        // Sorting ascending and then reversing puts the highest score first.
        _scores.Sort();
        _scores.Reverse();
        RefreshBoard();
    }

    private void RefreshBoard()
    {
        var scoreText1Temp = "";
        var scoreText2Temp = "";

        var i = 1;
        foreach (var score in _scores)
        {
            if (i > 10)
            {
                break;
            }

            if (i < 6)
            {
                scoreText1Temp += i + ". " + score + "\n";
            }
            else
            {
                scoreText2Temp += i + ". " + score + "\n";
            }

            i++;
        }

        // Starts at the first unfilled rank: with 3 scores, i begins at 4 and ranks 4 to 10 get
        // dashes.
        for (; i < 11; i++)
        {
            if (i < 6)
            {
                scoreText1Temp += i + ". ----\n";
            }
            else if (i < 11)
            {
                scoreText2Temp += i + ". ----\n";
            }
        }

        scoreText1.text = scoreText1Temp;
        scoreText2.text = scoreText2Temp;
    }
}
