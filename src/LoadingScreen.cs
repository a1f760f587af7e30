using UnityEngine;
using System.Collections;
using System;

public class LoadingScreen : MonoBehaviour
{
    void Start()
    {
        //Clean memory
        Resources.UnloadUnusedAssets();
        GC.Collect();
            
        StartCoroutine(TimeLoading());
    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator TimeLoading()
    {
        Debug.Log("Loading begin");

        AsyncOperation async = Application.LoadLevelAsync("MainGameLoop"); // Aparentemente no es necesario usar destroyOnLoad
        yield return async;

        Debug.Log("Loading complete");
    }
}
