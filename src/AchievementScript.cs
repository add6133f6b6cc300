/*
 * Runs a single achievement banner. SetUp sets its icon and color and slides it to local x 1000
 * minus half the screen width. TimeToDisappear seconds after Start it slides back to x 0 and is
 * destroyed two seconds later.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TELSALIA;


public class AchievementScript : MonoBehaviour
{

    [SerializeField]Image _icon;
    [SerializeField]Image _background;
    public float TimeToDisappear = 3.0f;

    void Start()
    {
        Invoke("Disappear", TimeToDisappear);   
    }

    void Disappear()
    {
        LeanTween.moveLocalX(gameObject, 0, 1f);
        Destroy(gameObject, 2);
    }

    public void SetUp(Sprite sprite, Color c)
    {
        _icon.sprite = sprite;
        _background.color = c;
        LeanTween.moveLocalX(gameObject, 1000 - Screen.width / 2, 1f);

    }
}
