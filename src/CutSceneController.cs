/*
 * Plays the intro cutscene from the children of MovieCanvas. Awake collects them, and Start wires
 * the Skip button and starts StartCutScene, which shows one scene at a time while VisibleControll
 * reveals that scene's text children with a DOTween animation and a localized string. Holding a
 * pointer runs time at double speed. StopMovie ends the cutscene by destroying the scenes and the
 * button, telling Intro to close and unloading the IntroMovie scene.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class CutSceneController : MonoBehaviour, IPointerDownHandler,IPointerUpHandler
{
    public Transform[] Scenes;
    int SceneIndex = -1;
    int SceneMaxIndex;
    float SceneTime = 5.0f;
    Transform SkipButton;
    bool isOpenSkipButton;
    void Awake()
    {
        Transform Scene = GameObject.Find("MovieCanvas").transform;
        // The last child is not collected: with 5 children, Scenes holds children 0 to 3.
        SceneMaxIndex = Scene.childCount-1;
        Scenes = new Transform[SceneMaxIndex];

        for (int i = 0; i < SceneMaxIndex; ++i)
        {
            Scenes[i] = Scene.GetChild(i);
        }
    }

    
    void Start()
    {
        SkipButton = transform.Find("Skip").transform;
        SkipButton.GetComponent<Button>().onClick.AddListener(() =>
        {
            StopMovie();
        });

        StartMovie();
    }

    public void StartMovie()
    {
        StartCoroutine(StartCutScene());
    }

    IEnumerator StartCutScene()
    {
        while (true)
        {
            SceneIndex++;

            // SceneIndex starts at -1, so the first pass shows scene 0, and stepping past the last
            // scene ends the movie.
            if (SceneIndex == Scenes.Length)
            {
                StopAllCoroutines();
                StopMovie();
                yield break;
            }
            NextScene();
            // A scene with 3 text children waits 12 seconds of scaled time, so holding a pointer
            // halves the wait.
            yield return new WaitForSeconds(4.0f*Scenes[SceneIndex].transform.childCount);
        }
        
    }

    public void NextScene()
    {
        StartCoroutine(VisibleControll(SceneIndex));
    }

    IEnumerator VisibleControll(int Index)
    {
        Scenes[SceneIndex].gameObject.SetActive(true);
        for (int i = 0; i < Scenes[Index].transform.childCount; ++i)
        {
            Transform temp = Scenes[Index].transform.GetChild(i);
            Debug.Log("INTRO_DESC_" + (Index + 1).ToString("0000"));
            // Every line in a scene reads the same key, built from the scene index: scene 0 reads
            // INTRO_DESC_0001. A key absent from Dic makes the Dictionary indexer throw.
            temp.GetComponent<Text>().text = Config.instance.Dic["INTRO_DESC_" + (Index + 1).ToString("0000")];
            temp.gameObject.SetActive(true);
            temp.GetComponent<DOTweenAnimation>().DORestartById("GoText");
            // Waits for this line's tween to finish before revealing the next line.
            yield return new WaitForSeconds(temp.GetComponent<DOTweenAnimation>().duration);

        }

    }

    public void OnPointerDown(PointerEventData eventData)
    {
        Time.timeScale = 2.0f;
    }

    public void OnPointerUp (PointerEventData eventData)
    {
        Time.timeScale = 1.0f;
    }



    public void StopMovie()
    {
        // Reset first so that skipping while a pointer is held does not leave the game at double
        // speed.
        Time.timeScale = 1.0f;

        GetComponent<Image>().enabled = false;

        for (int i = 0; i < SceneMaxIndex; ++i)
        {
            DestroyImmediate(Scenes[i].gameObject);
            Scenes[i] = null;
        }

        DestroyImmediate(SkipButton.gameObject);
        SkipButton = null;

        System.GC.Collect();
        Resources.UnloadUnusedAssets();

        GameObject.Find("Intro").GetComponent<Intro>().IntroMovie_Close();
        UnityEngine.SceneManagement.SceneManager.UnloadScene("IntroMovie");
    }

    


}
