/*
 * Retextures a skinned husky model whenever PlayerDataController reports a new husky or scarf.
 * Material 0 is treated as the body and material 1 as the scarf, and both are fetched lazily on
 * the first event.
 */
using Assets;
using Assets.Scripts.Controllers;
using UnityEngine;

public class HuskyChanger : MonoBehaviour
{
    public bool RealBoughtHusky;
    public SkinnedMeshRenderer renderer;
    public Texture blackTexture;
    private Material huskyMat;
    private Material scarfMat;

    private void Awake()
    {
        PlayerDataController.Instance.ScarfChanged += OnScarfChange;
        PlayerDataController.Instance.HuskyChanged += OnHuskyChange;
    }

    private void LoadMaterials()
    {
        huskyMat = renderer.materials[0];
        scarfMat = renderer.materials[1];
    }

    private void OnScarfChange(Scarf s)
    {
        if (scarfMat == null)
            LoadMaterials();
        scarfMat.mainTexture = s.Texture;
    }

    private void OnHuskyChange(MenuHusky h)
    {
        if (huskyMat == null)
            LoadMaterials();
        // A locked husky gets blackTexture unless RealBoughtHusky is set, in which case the
        // previous texture stays.
        if (h.IsUnlocked)
            huskyMat.mainTexture = h.Texture;
        else
        {
            print(name + ": Husky " + h.Name + " je locked!");
            if (!RealBoughtHusky)
            {
                print(name + ": Husky " + h.Name + " nastavuju na blacktex!");
                huskyMat.mainTexture = blackTexture;
            }
        }
    }

    private void OnDestroy()
    {
        // Unsubscribing keeps the controller from calling into a destroyed object.
        PlayerDataController.Instance.ScarfChanged -= OnScarfChange;
        PlayerDataController.Instance.HuskyChanged -= OnHuskyChange;
    }
}
