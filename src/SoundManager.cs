/*
 * Plays looping music and one-shot effects through two AudioSources that the surviving instance
 * adds in Awake; later copies destroy themselves, so callers go through the static instance. Each
 * play call first reads the sound setting from PlayerPrefs.
 */
using UnityEngine;

/// <summary>
/// BGMとSEの再生。最初の一つだけがシーンをまたいで残り、後から来たものは自分を消す。
/// SoundSettings が Define.SOUND_OFF の間は何も鳴らさない(SoundBt が切り替える)。
/// </summary>
public class SoundManager : MonoBehaviour
{
	public static SoundManager instance = null;

	public AudioClip[] BGM;		// 0:タイトル 1:ゲーム
	public AudioClip[] SE;		// 効果音(0〜22)

	private AudioSource bgm_source;	// BGM用(Awakeで作る)
	private AudioSource se_source;	// SE用(Awakeで作る)

	void Awake()
	{
		if (null == instance)
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
			bgm_source = gameObject.AddComponent<AudioSource>();
			se_source = gameObject.AddComponent<AudioSource>();
		}
		else //もう一個あったら消す
		{
			Destroy(gameObject);
		}
	}

	bool IsSoundOff()
	{
		return PlayerPrefs.GetInt(Define.DEFINE_SOUND_SETTINGS, Define.SOUND_ON) == Define.SOUND_OFF;
	}

	// BGM再生(ループ)
	public void PlayBGM(int no)
	{
		if (IsSoundOff())
		{
			return;
		}
		bgm_source.clip = BGM[no];
		bgm_source.loop = true;
		bgm_source.Play();
	}

	// BGM停止
	public void StopBGM()
	{
		// StopBGM ignores the setting, so music can be stopped even while sound is off.
		bgm_source.Stop();
	}

	// SE再生
	public void PlayOneShot(int no)
	{
		if (IsSoundOff())
		{
			return;
		}
		se_source.PlayOneShot(SE[no]);
	}
}
