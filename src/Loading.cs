/*
 * A loading screen that loads the scene named in the static loadName and moves a car marker along
 * a line to show progress. LoadScene stores the name and switches to the loading scene. In async
 * mode, loading starts one second after Start and the marker follows the operation's progress.
 * Otherwise a keepTime countdown fills the bar, and then FadeEffect changes the scene.
 */
using UnityEngine;
using System.Collections;

public class Loading : MonoBehaviour
{
	/// <summary>
	/// Static so that it survives the switch into the loading scene.
	/// </summary>
	public static string loadName;
	/// <summary>
	/// Async 句柄
	/// </summary>
	AsyncOperation async;
	/// <summary>
	/// 当前加载进度 0 ~ 100
	/// </summary>
	int	progress = 0;

    public float value;
    public float keepTime;
    float totleTime;
    bool isStart;

    public GameObject[] tips;

    public RectTransform carTrasnform;
    public Vector3 carStartPosition;
    public Vector3 carEndPosition;

    public bool isAsync = true;

	void Start()
	{
        // The int overload of Random.Range excludes its maximum, so only tips[0] or tips[1] is
        // shown. The array needs at least two entries.
        tips[Random.Range(0, 2)].SetActive(true);

		TimeManager.scale = 1;
        totleTime = keepTime;

        if (isAsync) {
            Invoke("StartLoadScene", 1);
        }
	}

    void StartLoadScene() {
        isStart = true;
        StartCoroutine(loadScene());
    }

	IEnumerator loadScene()
	{
		async = Application.LoadLevelAsync(loadName);
		yield return async;
	}

	void OnGUI()
	{

	}

	void Update()
	{
        if (isAsync)
        {
            if (isStart)
            {
                // isStart is set only once StartLoadScene has run, so async has been assigned by
                // the time it is read here.
                progress = (int)(async.progress * 100);
                value = async.progress;
            }
        }
        else
        {
            if (keepTime <= 0) { FadeEffect.DoChangeScene(loadName, 0.5f, 0.2f); }
            else
            {
                keepTime -= Time.deltaTime;
                // For example, with a total of 4 seconds and 1 second left, the value is 0.75.
                value = 1 - keepTime / totleTime;
            }
        }
        FreshPosition(value);
	}

    public void FreshPosition(float percentValue) {
        // The clamp keeps the marker between its start and end positions.
        percentValue = Mathf.Clamp01(percentValue);
        carTrasnform.localPosition = Vector3.Lerp(carStartPosition,carEndPosition,percentValue);
    }

    public static void LoadScene(string sceneName,string loadingScene)
	{
		loadName = sceneName;
        ChangeScene.StartChange(loadingScene,2);
	}

    public static void LoadGameLevel()
	{
		LoadScene("ingame","Loading");
	}
}
