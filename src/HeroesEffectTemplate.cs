/*
 * Plays a timed set of particle systems and sound clips, then destroys itself. Awake picks a tint
 * from colorProperty, and Start hides each listed particle object, optionally tints it and adds
 * one AudioSource per clip. Each fixed step compares the elapsed StateTime against the per-index
 * startTime, stopTime and soundTime, firing each action once through its flag array. The object is
 * destroyed once StateTime reaches DestroyTime.
 */
using UnityEngine;

public class HeroesEffectTemplate : MonoBehaviour {

    const int STATE_START = 0;
    const int STATE_NEXT1 = 1;
    const int STATE_NEXT2 = 2;
    const int STATE_NEXT3 = 3;
    const int STATE_END = 6;
    const int STATE_DESTROY = 7;

    public AudioClip[] Sounds;
    
    int State = STATE_START;

    public bool colorSet = false;
    public int colorProperty = 0;

    int i;

    /// <summary>
    /// Start fills these with one source per entry of Sounds, at matching indices.
    /// </summary>
    AudioSource[] SEsources = new AudioSource[16];

    public float[] soundTime = new float[5];

    public float StateTime = 0.0f;

    public float DestroyTime = 4.0f;
    public ParticleSystem[] particles = new ParticleSystem[0];
    public float[] startTime = new float[5];
    public float[] stopTime = new float[5];

    int[] startFlg = new int[5];
    int[] stopFlg = new int[5];
    int[] soundFlg = new int[5];
    
    public float colorR = 0.0f;
    public float colorG = 0.0f;
    public float colorB = 0.0f;

    void Awake () {
        // Runs in Awake so colorR, colorG and colorB are set before Start applies them when
        // colorSet is true.
        colorChanger();
    }
	void Start () {

        // Same as i < particles.Length; an empty array skips the loop.
        for (i = 0; i <= (particles.Length - 1)&&(particles.Length>0); i++)
        {
            particles[i].gameObject.SetActive(false);
            if(colorSet){
                // Only RGB is replaced; each system keeps its own start alpha.
                particles[i].startColor = new Vector4(colorR, colorG, colorB, particles[i].startColor.a);
            }
            startFlg[i] = 0;
            stopFlg[i] = 0;
        }
        
        for (i = 0; i <= (Sounds.Length - 1) && (Sounds.Length > 0); i++)
        {
            SEsources[i] = gameObject.AddComponent<AudioSource>();
            SEsources[i].clip = Sounds[i];
            soundFlg[i] = 0;
        }

        StateTime = 0.0f;
	}
	
	void FixedUpdate () {

        // Destroy takes effect at the end of the frame, so the loops below still run on this step.
        if(StateTime >= DestroyTime)
        {
            Destroy(gameObject);
        }
    
        for (i = 0; i <= (particles.Length - 1) && (particles.Length > 0); i++)
        {
            // A particle object is activated on the first step at or after its startTime, e.g.
            // startTime 0 activates it on the first fixed step.
            if (StateTime >= startTime[i] && startFlg[i] == 0)
            {
                particles[i].gameObject.SetActive(true);
                startFlg[i] = 1;
            }

            if (StateTime >= stopTime[i] && stopFlg[i] == 0)
            {
                particles[i].Stop();
                stopFlg[i] = 1;
            }
        }
        
        for (i = 0; (i <= Sounds.Length-1)&&(Sounds.Length>0); i++ )
        {
            if (StateTime >= soundTime[i] && soundFlg[i] == 0)
            {
                SEsources[i].Play();
                soundFlg[i] = 1;
            }
        }
        
        // Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so StateTime counts
        // simulated seconds.
        StateTime += Time.deltaTime;
	}

    private void colorChanger()
    {
        // Values outside 0 to 6 leave colorR, colorG and colorB at their existing values.
        switch (colorProperty)
        {
            //メイド
            case 0:
                colorR = 1f;
                colorG = 0.31f;
                colorB = 0.31f;
                break;
            //アクア
            case 1:
                colorR = 0.52f;
                colorG = 0.9f;
                colorB = 1f;
                break;
            //ガーディアン
            case 2:
                colorR = 0.47f;
                colorG = 1f;
                colorB = 0.58f;
                break;
            //プリズム
            case 3:
                colorR = 1f;
                colorG = 1f;
                colorB = 1f;
                break;
            //ダーク
            case 4:
                colorR = 0.1f;
                colorG = 0.1f;
                colorB = 0.1f;
                break;
            //フォックス
            case 5:
                colorR = 1f;
                colorG = 1f;
                colorB = 0.5f;
                break;
            //パフィー
            case 6:
                colorR = 0.75f;
                colorG = 0.37f;
                colorB = 1f;
                break;
        }
    }
}
