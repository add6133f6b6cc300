/*
 * Shows the player's bone count and animates each WalletChanged value as a coloured delta counting
 * down while the main number moves toward the new total, with different sounds for gains and
 * losses. The first value is shown without animation, and every change triggers a save.
 */
using System;
using Assets.Scripts.Controllers;
using UnityEngine;
using UnityEngine.UI;

public class BonesDisplayer : MonoBehaviour
{
    public Text MainText;
    public Text AnimationText;

    private int lastVal;
    public AudioClip bank;

    private SoundInvoker soundInvoker;

    int newValue;

    public bool first = true;

    bool running;

    private float animationTime = 1f;
    private float delay = 1f;

    int animationVal;

    private void Start()
    {
        lastVal = PlayerDataController.Instance.Bones;
    }

    void OnEnable()
    {
        if (MainText == null)
        {
            MainText = transform.Find("OldBones").GetComponent<Text>();
        }
        if (AnimationText == null)
        {
            AnimationText = transform.Find("NewBones").GetComponent<Text>();
        }
    }

    public void Awake()
    {
        soundInvoker = GetComponent<SoundInvoker>();

        // Subscribed here and removed in OnDestroy; the first display is delayed 0.2 s through
        // Invoke.
        PlayerDataController.Instance.WalletChanged += UpdateText;

        Invoke("FirstUpdateBones", 0.2f);
    }

    private void FirstUpdateBones()
    {
        UpdateText(PlayerDataController.Instance.Bones);
    }

    void UpdateText(int val)
    {
        try
        {
            newValue = val;

            // The first update only sets the text, so the starting balance is not animated as a
            // gain.
            if (first)
            {
                first = false;
                lastVal = val;
                MainText.text = val.ToString();
            }
            else
            {
                if (MainText == null || AnimationText == null)
                    return;

                // A drop plays the bank clip and a rise the default sound; an unchanged value
                // neither animates nor plays.
                if (lastVal > val)
                {
                    TakeCareOfAnimation(val);
                    soundInvoker.PlaySound(bank);
                }
                else if (val > lastVal)
                {
                    TakeCareOfAnimation(val);
                    soundInvoker.PlaySound();
                }
            }

            lastVal = val;
        }
        catch (Exception)
        {
            Debug.Log("Vzniknul error s animací, ale who cares, když to nikdo nevidí");
        }
        // Runs even when the display update threw, since the catch only logs.
        PlayerDataController.Instance.SaveAll();
    }

    void TakeCareOfAnimation(int val)
    {
        if (running == false)
        {

            // Example: lastVal 100 and val 130 give 30; after a 1 s delay the tween runs 30 to 0
            // over 1 s, so the main text goes from 100 to 130 and the delta clears on completion.
            animationVal = val - lastVal;

            ChangeText(animationVal);

            LTDescr k = LeanTween.value(gameObject, ChangeText, animationVal, 0, animationTime);
            running = true;
            k.delay = delay;
            k.onComplete = () =>
            {
                AnimationText.text = string.Empty;
                running = false;
            };

        }
        else
        {
            // cancelAll stops every LeanTween tween, not only this one; the new delta is added to
            // what the interrupted tween had left, e.g. 10 remaining plus +20 restarts at 30.
            LeanTween.cancelAll();
            animationVal += (val - lastVal);

            LTDescr k = LeanTween.value(gameObject, ChangeText, animationVal, 0, animationTime);

            running = true;

            ChangeText(animationVal);

            k.delay = delay;
            k.onComplete = () =>
            {
                AnimationText.text = string.Empty;
                running = false;
            };
        }
    }

    void ChangeText(float curr)
    {
        MainText.text = ((int)(newValue - curr)).ToString();
        // Tracks the tween's current value so an interrupting change can continue from it.
        animationVal = (int)curr;
        // Positive deltas show green with a plus sign; zero and negative ones show red.
        if (curr > 0)
        {
            AnimationText.text = "<color=#00CE1BFF>+" + (int)curr + "</color>";
        }
        else
        {
            AnimationText.text = "<color=red>" + (int)curr + "</color>";
        }

    }

    void OnDestroy()
    {
        PlayerDataController.Instance.WalletChanged -= UpdateText;
    }
}
