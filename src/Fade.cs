/*
 * Full-screen fade overlay with two modes. StartFade darkens to opaque, stops the BGM and loads
 * the named scene. MethodFade darkens, sends BlackUseMethod to the first target, fades back to
 * clear, then sends EndUseMethod to the second target and deactivates itself. Alpha moves 0.1 per
 * frame, so each leg takes about ten frames, and the sprite and per_text share that alpha. State
 * starts at 0 and Alpha at 1, so the overlay fades out when a scene starts.
 */
using UnityEngine;

public class Fade : MonoBehaviour
{
    private const int STATE_FADE_OPEN = 0;
    private const int STATE_FADE_BLACK = 1;

    private tk2dSprite FadeSprite;
    private float Alpha = 1.0f;

    private int State;
    private string SceneName = "Title";
    private bool ChangeSceneFlg;
    private AsyncOperation AO;

    public TextMesh per_text;
    public GameObject load_effect;

    private GameObject targetObject;
    private GameObject targetObject2;
    private string BlackUseMethod;
    private string EndUseMethod;
    private string load_text;

    //===================================
    //初期化
    //===================================
    void Start()
    {
        FadeSprite = this.gameObject.GetComponent<tk2dSprite>();
        load_effect.SetActive(false);
        string LanguageStr = Application.systemLanguage.ToString();
        if (LanguageStr == "Japanese")
        {
            load_text = "ロード中";
        }
        else
        {
            load_text = "Loading";
        }
    }

    //===================================
    //更新
    //===================================
    void Update()
    {
        //フェードインの時
        if (State == STATE_FADE_OPEN)
        {
            if (Alpha > 0.0f)
            {
                // Steps of 0.1 in floating point may not land exactly on 0, so the else branch
                // clamps it, possibly one frame later.
                Alpha -= 0.1f;
            }
            else
            {
                Alpha = 0.0f;
                if (this.gameObject.activeSelf == true)
                {
                    //暗転しているのとオブジェクト暗転シーン遷移しているのを切り替えてる
                    if (ChangeSceneFlg)
                    {
                        targetObject2.SendMessage(EndUseMethod);
                    }

                    this.gameObject.SetActive(false);
                    
                }
            }
        }
        else if (State == STATE_FADE_BLACK)//画面が暗転してくる時
        {
            if (Alpha < 1.0f)
            {
                Alpha += 0.1f;
            }
            else
            {
                Alpha = 1.0f;
                //暗転しているのとオブジェクト暗転シーン遷移しているのを切り替えてる

                if (!ChangeSceneFlg)
                {
                    SoundManager.instance.StopBGM();
                    Application.LoadLevel(SceneName);
                }
                else
                {
                    targetObject.SendMessage(BlackUseMethod);
                    // After the callback, the same overlay fades back open instead of changing
                    // scene.
                    State = STATE_FADE_OPEN;
                }
            }
            
        }

        if (load_effect != null && load_effect.activeSelf)
        {
            // The load effect spins 5 degrees per frame whenever it is active.
            load_effect.transform.Rotate(0, 0, 5);
        }
        FadeSprite.color = new Color(1.0f, 1.0f, 1.0f, Alpha);

        per_text.renderer.material.color = new Color(1.0f, 1.0f, 1.0f, Alpha);

    }


    public void StartFade(string scene_name)
    {
        // Reactivates the overlay, which deactivates itself after finishing a fade-in; darkening
        // starts from the current Alpha.
        this.gameObject.SetActive(true);
        State = STATE_FADE_BLACK;
        SceneName = scene_name;
        ChangeSceneFlg = false;
    }

    public void MethodFade(GameObject _target , string _BlackUseMethod , GameObject _target2, string _EndUseMethod)
    {
        this.gameObject.SetActive(true);
        targetObject = _target;
        targetObject2 = _target2;
        BlackUseMethod = _BlackUseMethod;
        EndUseMethod = _EndUseMethod;
        State = STATE_FADE_BLACK;
        // True selects the callback path in both states instead of a scene load.
        ChangeSceneFlg = true;
    }
}
