/*
 * Loads the WhatAreYouDoing scene when the Button on this object is clicked.
 */
using UnityEngine;

public class SwitchScence : MonoBehaviour
{
    private void Start() 
    {
        GetComponent<UnityEngine.UI.Button>().onClick
            .AddListener(OnClick);
    }
    private void OnClick()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene("WhatAreYouDoing");
    }
}
