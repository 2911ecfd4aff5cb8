/*
 * Fills one ranking page: Start turns its zero-based board_num into a one-based page, slices that
 * page's scores and names out of the comma-separated BlackBox strings, and joins them into three
 * newline-separated text meshes.
 */
using UnityEngine;
using System;

[Serializable]
public class Board_Script : MonoBehaviour
{
    public BlackBox importblackbox;
    public TextMesh rank_text;
    public TextMesh score_text;
    public TextMesh name_text;
    public int board_num;
    public int showlimit;
    public int scoreLenth;
    public int endrange;
    public int startrange;
    public int shifter;
    public virtual void Start()
    {
        // Ranking_Logic assigns 0 to the first board, so page 2 (board_num 1 becomes 2) with
        // showlimit 100 covers entries 100 to 199.
        board_num++;
        endrange = board_num * showlimit;
        startrange = endrange - showlimit;
        UnityScript.Lang.Array r_array = new UnityScript.Lang.Array();
        UnityScript.Lang.Array c_array = BlackBox.curRankCountryData.Split(',');
        UnityScript.Lang.Array s_array = BlackBox.curRankScoreData.Split(',');
        UnityScript.Lang.Array n_array = BlackBox.curRankNameData.Split(',');
        shifter = startrange;
        int i;
        // Entries are copied down to index i from the page's offset; slots beyond the page or
        // beyond the last score are blanked.
        for (i = 0; i <= scoreLenth - 1; i++)
        {
            if (shifter < endrange && shifter < scoreLenth)
            {
                r_array[i] = (startrange + i + 1) + ".\n";
                // Copying in place works because shifter is always startrange + i, never below i,
                // so no source entry is overwritten before it is read.
                s_array[i] = s_array[shifter] + "\n";
                n_array[i] = n_array[shifter] + "\n";
            }
            else
            {
                s_array[i] = string.Empty;
                n_array[i] = string.Empty;
            }
            shifter++;
        }
        rank_text.text = r_array.ToString().Replace(",", string.Empty);
        score_text.text = s_array.ToString().Replace(",", string.Empty);
        name_text.text = n_array.ToString().Replace(",", string.Empty);
    }
    public virtual void Main()
    {
    }
}
