/*
 * Loads the Lycoris scene when the Button on this object is clicked.
 */
using UnityEngine;

public class SwitchStart : MonoBehaviour
{

    private void Start()
    {
        GetComponent<UnityEngine.UI.Button>().onClick.AddListener(OnClick);
    }
    private void OnClick()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene("Lycoris");
    }
}
