using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tints the image with the summer or winter colour.
/// </summary>
public class BoneEffectChange : MonoBehaviour
{
    [SerializeField]
    Image img;    
    public Color summerColor, winterColor;
    bool wint;

    // Start is called before the first frame update
    void Start()
    {
    }

    public void SetWinter(bool win)
    {
        wint = win;        
        img.color = PathGenerator.IsWinter ? winterColor : summerColor;
    }    
}
