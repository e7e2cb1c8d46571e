/*
 * Shows and toggles the sound setting, stored in PlayerPrefs as SoundSettings with Define.SOUND_ON
 * as the default. The button sprite shows Sound_ON or Sound_OFF, and background music is started
 * or stopped to match, both at start and on each click.
 */
using UnityEngine;

public class SoundBt : MonoBehaviour {

  private tk2dSprite m_sprite;

  /// <summary>
  /// Index 0 is the on sprite and index 1 the off sprite.
  /// </summary>
  private string[] soundtexture_name = { "Sound_ON", "Sound_OFF"};

  // Use this for initialization
  void Start () {
    m_sprite = transform.GetComponent<tk2dSprite>();

    if (PlayerPrefs.GetInt("SoundSettings", Define.SOUND_ON) == Define.SOUND_ON) {
			//ON
			m_sprite.spriteId = m_sprite.GetSpriteIdByName(soundtexture_name[0]);
      //BGM再生
      SoundManager.instance.PlayBGM(0);
		}
		else {
			//OFF
			m_sprite.spriteId = m_sprite.GetSpriteIdByName(soundtexture_name[1]);
		}
  }

  private void ClickSoundBt() {
    if (PlayerPrefs.GetInt("SoundSettings", Define.SOUND_ON) == Define.SOUND_ON) {
      //ON → OFF
      PlayerPrefs.SetInt("SoundSettings", Define.SOUND_OFF);
      m_sprite.spriteId = m_sprite.GetSpriteIdByName(soundtexture_name[1]);
      //BGM停止
      SoundManager.instance.StopBGM();
    }
    else {
      //OFF → ON
      PlayerPrefs.SetInt("SoundSettings", Define.SOUND_ON);
      m_sprite.spriteId = m_sprite.GetSpriteIdByName(soundtexture_name[0]);
      //BGM再生
      SoundManager.instance.PlayBGM(0);
			// The click sound plays only when sound is being turned on.
			SoundManager.instance.PlayOneShot(5);
    }
  }
}
