/*
 * At game start, restores the window size saved by Scrinsize, falling back to 1408 by 792 windowed
 * when nothing was saved.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TestInitialize
{
	[RuntimeInitializeOnLoadMethod]
	static void OnRuntimeMethodLoad()
	{
		//MEMO: ゲームスタート時にウインドウの大きさを前回と同じにする処理

		// 前回ウインドウのサイズが無い場合はデフォルトの1408,792にする
		int xSize = (int)PlayerPrefs.GetFloat("XSave", 1408);
		int ySize = (int)PlayerPrefs.GetFloat("YSave", 792);

		Debug.Log("After Scene is loaded and game is running");

		//前回のウインドウサイズにする
		Screen.SetResolution(xSize, ySize, false);
	}
}
