/*
 * At start, lowers texture resolution on devices with little graphics memory, then after one frame
 * begins loading the scene at build index 1 asynchronously.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class FirstSceneLoad : MonoBehaviour
{	
	void Start()
	{
		SetMipMapLevel();
		StartCoroutine(WaitAndLoad());
	}
	
	IEnumerator WaitAndLoad()
	{
		yield return new WaitForEndOfFrame();
				
		SceneManager.LoadSceneAsync(1);
	}
	
	void SetMipMapLevel()
	{
		Debug.Log(SystemInfo.processorCount);

        // Example: 200 MB of graphics memory with 4 cores keeps full textures (limit 0); with 2
        // cores they drop to half resolution (limit 1).
        if (SystemInfo.graphicsMemorySize <= 128)
            if (Screen.height <= 480){
                QualitySettings.masterTextureLimit = 1;
            } else{
                QualitySettings.masterTextureLimit = 1;
            }
        else if (SystemInfo.graphicsMemorySize <= 256)
            if (SystemInfo.processorCount > 2){
                QualitySettings.masterTextureLimit = 0;
			} else{
                QualitySettings.masterTextureLimit = 1;
			}
        else{
            QualitySettings.masterTextureLimit = 0;
        }
	}
}
