/*
 * Sets up the directional light at start. In winter the ambient RGB is scaled by winterMultiplier,
 * leaving alpha as is. The light is enabled with soft, high-resolution shadows on High graphics
 * and no shadows otherwise.
 */
using UnityEngine;
using Assets.Scripts.Controllers;

[RequireComponent(typeof(Light))]
public class DirectionalLigntIntensity : MonoBehaviour {

    public bool Rotate;

    Light _light;
    [SerializeField]float winterMultiplier = 0.5f;

    public void Start()
    {
        if(PathGenerator.IsWinter)
        {
            Color c = RenderSettings.ambientLight;
            c.r *= winterMultiplier;
            c.g *= winterMultiplier;
            c.b *= winterMultiplier;
            RenderSettings.ambientLight = c;

        }
        _light = GetComponent<Light>();
        _light.enabled = true;
        if (GeneralDataController.Instance.SettingsEnum == GraphicsSettingsEnum.High)
        {
            _light.shadows = LightShadows.Soft;
            _light.shadowResolution = UnityEngine.Rendering.LightShadowResolution.High;
        }
        else _light.shadows = LightShadows.None;
    }

    void StartLoosingIntensity()
    {
        
    }

    void ChangeColor(Color c)
    {

    }

    void Update()
    {

    }
    public void DisableLight()
    {
        _light.enabled = false;
    }

    public void SetSunLight(Color color, float intensity)
    {
        // Example: intensity 3 gives 1.5 and intensity 0 gives 0.5.
        _light.intensity = intensity/3 + 0.5f;
        _light.color = color;
    }
}
