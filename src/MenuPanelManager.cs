/*
 * Switches between the child menu panels and keeps a back-history of earlier panels. Start maps
 * each panel found under this object to a MenuPanelType by index and gives it a back-reference.
 * SwitchScreens pushes the current panel onto the history, or pops back to the target if it is
 * already there. GoBack and PopTo pop entries, and Return or Escape trigger GoBack while history
 * remains. Every switch also picks the bones button sprite by whether the target panel has a
 * colored background.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Assets;

public class MenuPanelManager : MonoBehaviour {

    private Dictionary<MenuPanelType, MenuPanel> _panels;
    private MenuPanelType _current;

    private Stack<MenuPanelType> historyStack = new Stack<MenuPanelType>();

    private MenuPanelType[] panelsWithColorBackground = new[]
    {
        MenuPanelType.MainMenuPanel,
        MenuPanelType.MyHuskyMenuPanel
    };

    private int names;

    private MenuPanel[] panels;

    public Image BonesButtonImage;
    public Sprite ColorBackgroundBonesButtonSprite;
    public Sprite StableBackgroundBonesButtonSprite;

    public MenuPanelType Current
    {
        get { return _current; }
    }

    // Use this for initialization
    void Start () {
        _panels = new Dictionary<MenuPanelType, MenuPanel>();
        this.names = Enum.GetNames(typeof(MenuPanelType)).Length;
        // Passing true includes inactive panels, so hidden screens are registered too.
        this.panels = GetComponentsInChildren<MenuPanel>(true);

        if (names == this.panels.Length)
        {
            for (int i = 0; i < names; i++)
            {
                panels[i].SetMenuPanelManagerReference(this);
                // Registration goes by position: the i-th MenuPanel in hierarchy order becomes
                // MenuPanelType value i, so child order must follow the enum's declaration order.
                // If the counts differ, nothing is registered and later lookups throw
                // KeyNotFoundException.
                _panels.Add((MenuPanelType)i, this.panels[i]);
            }
        }
        else
        {
            Debug.LogError("Lel, this is probably wrong!");
        }
    }

    public void SwitchScreens(MenuPanelType mpt, bool playSound = true)
    {
        if (playSound) SceneSingleton<MusicPlayer>.Instance.PlayButtonClick();
        
        UpdateBonesSprite(mpt);
        // Going to a panel already in the history returns to it without pushing. For example, with
        // history [Main, Shop], current Options and target Main, the manager pops back to Main and
        // the history is left empty.
        if (historyStack.Contains(mpt))
        {
            PopTo(mpt, false);
        }
        else
        {
            this.historyStack.Push(_current);
            _panels[_current].Deactivate();
            _panels[mpt].Activate();
            _current = mpt;
        }
    }

    private void UpdateBonesSprite(MenuPanelType mpt)
    {
        BonesButtonImage.sprite = panelsWithColorBackground.Contains(mpt)
            ? ColorBackgroundBonesButtonSprite
            : StableBackgroundBonesButtonSprite;
    }

    public void SwitchScreensWithoutStacking(MenuPanelType mpt, bool playSound = true)
    {
        if(playSound) SceneSingleton<MusicPlayer>.Instance.PlayButtonClick();
        UpdateBonesSprite(mpt);
        _panels[_current].Deactivate();
        _panels[mpt].Activate();
        _current = mpt;
    }

    public void GoBack(bool playSound = true)
    {
        // Pop throws InvalidOperationException on an empty history; Update checks Count before
        // calling.
        SwitchScreensWithoutStacking(historyStack.Pop(),playSound);
    }

    /// <summary>
    /// Pops silently until mpt is current, then plays a single click if playSound. mpt must be in
    /// the history, or the pops run out and throw.
    /// </summary>
    public void PopTo(MenuPanelType mpt, bool playSound = true)
    {
        while (this._current != mpt)
        {
            this.GoBack(false);
        }
        if (playSound) SceneSingleton<MusicPlayer>.Instance.PlayButtonClick();
    }
	
	// Update is called once per frame
	void Update () {
        if ((Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.Escape)) && historyStack.Count > 0)
            GoBack();
	}
}
