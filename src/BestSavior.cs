/*
 * Fills one leaderboard entry's UI from a score record; SetSavior must run before ReloadImage,
 * which re-reads the photo from the stored record.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BestSavior : MonoBehaviour
{
    public List<Color> ramecky;
    public Text Poradi;
    public Image Ramecek;
    public Image Obrazek;
    public Text Jmeno;
    public Text Vzdalenost;
    public string Id;
    PlayerScoreRecord assignedRecord;

    public PlayerScoreRecord AssignedRecord => assignedRecord;

    private void Start()
    {
    }

    public void SetSavior(PlayerScoreRecord sav)
    {
        assignedRecord = sav;
        Jmeno.text = sav.PlayerScoreData.Name.ToUpper();
        // Rank 1 takes the first frame colour and higher ranks stop at the last one, e.g. rank 7
        // with 3 colours gives index 2.
        Ramecek.color = ramecky[Mathf.Min(sav.PlayerScoreData.Poradi-1, ramecky.Count-1)];
        Obrazek.sprite = sav.PlayerScoreData.Photo;
        Poradi.text = sav.PlayerScoreData.Poradi +".";
        Vzdalenost.text = sav.PlayerScoreData.Score +" m";
    }

    public void ReloadImage()
    {
        Obrazek.sprite = AssignedRecord.PlayerScoreData.Photo;
    }
}
