/*
 * Sets the scene's fog, skybox and ambient light once at start from the level number in
 * game_data's singleton. Levels 1 to 5 get fixed fog values plus the skybox and ambient colour at
 * the array index equal to the level, so both arrays need at least six entries.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class env_start_meta : MonoBehaviour
{
    public Material[] skyboxes;
    public Color[] ambient_color;   
    public bool is_fog;
    int Episode_Num ;
    float fog_intial_value = 0.002f;
    float fog_final_value = 0.003f;

    // Use this for initialization
    void Start()
    {
        // The level number is copied once and then used as the array index, so index 0 of either
        // array is not read here.
        Episode_Num = game_data.Instance.level_no;

        if (game_data.Instance.level_no == 1)
        {
            RenderSettings.fogDensity = 0.009f;
            // Channels are written as 0–255 values over 255 to fit Unity's 0–1 range, e.g. 199/255
            // ≈ 0.78.
            RenderSettings.fogColor = new Color(199f / 255f, 143f / 255f, 99f / 255f);

            RenderSettings.skybox = skyboxes[Episode_Num];
            RenderSettings.ambientLight = ambient_color[Episode_Num];
        }
        else if (game_data.Instance.level_no == 2)
        {
            RenderSettings.fogDensity = 0.008f;
            RenderSettings.fogColor = new Color(45f / 255f, 62f / 255f, 42f / 255f);

            RenderSettings.skybox = skyboxes[Episode_Num];
            RenderSettings.ambientLight = ambient_color[Episode_Num];
        }
        else if (game_data.Instance.level_no == 3)
        {
            RenderSettings.fogDensity = 0.005f;
            RenderSettings.fogColor = new Color(202f / 255f, 202f / 255f, 202f / 255f);

            RenderSettings.skybox = skyboxes[Episode_Num];
            RenderSettings.ambientLight = ambient_color[Episode_Num];
        }
        else if (game_data.Instance.level_no == 4)
        {
            RenderSettings.fogDensity = 0.005f;
            RenderSettings.fogColor = new Color(1.0f, 0.7803922f, 0.7803922f);

            RenderSettings.skybox = skyboxes[Episode_Num];
            RenderSettings.ambientLight = ambient_color[Episode_Num];
        }
        else if (game_data.Instance.level_no == 5)
        {
            RenderSettings.fogDensity = 0.006f;
            RenderSettings.fogColor = new Color(0.6f, 0.6784314f, 0.6980392f);

            RenderSettings.skybox = skyboxes[Episode_Num];
            RenderSettings.ambientLight = ambient_color[Episode_Num];
        }
        else
        {
            // Any other level, including 0, only gets denser fog, and the scene keeps its own fog
            // colour, skybox and ambient light.
            RenderSettings.fogDensity = 0.03f;
        }
    }
}
