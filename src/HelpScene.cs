/*
 * Shows one of four help pages as a sprite and moves to the next page on each click, wrapping back
 * to the first page. Japanese systems get the Japanese sprite collection, and any other language
 * gets the English collection with an "_en" suffix on the sprite name.
 */
using UnityEngine;

public class HelpScene : MonoBehaviour {

  private const int PAGE_CNT = 4;

  public tk2dSprite help_page;
  public tk2dSpriteCollectionData japanese_data;
  public tk2dSpriteCollectionData english_data;
  private int help_index = 0;

  public TitleBase title_base;

  // Use this for initialization
  void Start () {
    ChangeHelpPage(help_index);
  }
	
	// Update is called once per frame
	void Update () {
  
	}

  public void ChangeHelpPage(int index) {
    string language = Application.systemLanguage.ToString();
    if (language == "Japanese") {
      help_page.SetSprite(japanese_data, "helppage_" + index);
    } else {
      help_page.SetSprite(english_data, "helppage_" + index + "_en");
    }
  }

  private void ClickNextPage() {
    help_index++;
    // Example: on the last page, index 3 becomes 4, which is PAGE_CNT, so it wraps to 0.
    if (help_index >= PAGE_CNT) {
      help_index = 0;
    }
    ChangeHelpPage(help_index);
  }
}
