using UnityEngine;

/// <summary>
/// Sets this camera's field of view from the saved "Fov" value; menu instances keep re-reading it
/// each frame.
/// </summary>
public class LoadFov : MonoBehaviour
{
    public bool Menu;

    // Start is called before the first frame update
    void Start()
    {
        // With no "Fov" saved, the camera keeps its own default of 60.
        gameObject.GetComponent<Camera>().fieldOfView = PlayerPrefs.GetInt("Fov", 60);
    }

    // Update is called once per frame
    void Update()
    {
        if (Menu == true)
        {
            gameObject.GetComponent<Camera>().fieldOfView = PlayerPrefs.GetInt("Fov", 60);
        }
    }
}
