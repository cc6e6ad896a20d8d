/*
 * Offers the player a choice of interface language. Start builds one button under the grid for
 * each language marked available, checks the current one and links the buttons for joystick
 * movement in two columns, with the back control above the first row. ActionSelect moves the check
 * mark, sets Localization.language and broadcasts "OnLocalize". ValidateLanguage maps any name
 * that is unknown or unavailable to a fixed fallback.
 */
using UnityEngine;

public sealed class ScreenLanguage : ScreenBase
{
    public UIGrid Grid;

    public UISprite Scrim;

    public JoystickNav navBack;

    /// <summary>
    /// _languages, _availability and _labels are parallel arrays: one index describes one language,
    /// so all three must keep the same order and length.
    /// </summary>
    private static string[] _languages = new string[]
    {
        "English", "Portuguese", "French", "Japanese", "Italian",
        "Chinese", "German", "Korean", "Polish", "Spanish", "Russian"
    };

    private static bool[] _availability = new bool[]
    {
        true, true, true, false, true,
        true, true, false, true, true, true
    };

    private string[] _labels = new string[]
    {
        "ENGLISH", "PORTUGUÊS", "FRANÇAIS", "日本語", "ITALIANO",
        "简体中文", "DEUTSCH", "한국의", "Polski", "ESPAÑOL", "РУССКИЙ"
    };

    private GameObject _prefab;

    /// <summary>
    /// Indexed like the three arrays, with null in each slot whose language is unavailable.
    /// </summary>
    private GameObject[] _children;

    private void Start()
    {
        // The scrim is shown only when the screen is opened during pause.
        Scrim.enabled = UIController.GetInstance().InPause();
        _prefab = (GameObject)Resources.Load("UI/Prefabs/Language Button", typeof(GameObject));
        _children = new GameObject[_labels.Length];
        // Unlike _children, this local array packs the created buttons without gaps, so the
        // navigation links below skip unavailable languages.
        var children = new GameObject[_labels.Length];
        int num = 0;
        for (int i = 0; i < _children.Length; i++)
        {
            if (_availability[i])
            {
                _children[i] = NGUITools.AddChild(Grid.gameObject, _prefab);
                LanguageButton component = _children[i].GetComponent<LanguageButton>();
                component.SetLanguage(_labels[i], _languages[i]);
                children[num] = _children[i];
                num++;
                if (_languages[i] == Localization.language)
                {
                    component.Check();
                }
                else
                {
                    component.Uncheck();
                }
            }
            else
            {
                _children[i] = null;
            }
        }
        // Neighbours two apart are above and below each other, matching two buttons per row; with
        // nine buttons, button 3 gets Left 2, Right 4, Up 1 and Down 5.
        for (int j = 0; j < num; j++)
        {
            if (0 < j)
            {
                children[j].GetComponent<JoystickNav>().Left = children[j - 1].GetComponent<JoystickNav>();
            }
            if (num - 1 > j)
            {
                children[j].GetComponent<JoystickNav>().Right = children[j + 1].GetComponent<JoystickNav>();
            }
            if (num - 2 > j)
            {
                children[j].GetComponent<JoystickNav>().Down = children[j + 2].GetComponent<JoystickNav>();
            }
            if (1 < j)
            {
                children[j].GetComponent<JoystickNav>().Up = children[j - 2].GetComponent<JoystickNav>();
            }
        }
        // The first two packed buttons form the top row, so both lead up to the back control.
        children[0].GetComponent<JoystickNav>().Up = navBack;
        children[1].GetComponent<JoystickNav>().Up = navBack;
        navBack.Down = children[0].GetComponent<JoystickNav>();
        navBack.Right = children[0].GetComponent<JoystickNav>();
        InputCtrl.backPressedEvent += ActionBack;
    }

    private void OnDestroy()
    {
        _children = null;
        _prefab = null;
        // The back-press event is static, so it would otherwise keep calling ActionBack on this
        // destroyed screen.
        InputCtrl.backPressedEvent -= ActionBack;
    }

    private void ActionBack()
    {
        Debug.Log((object)"-------------Finished-----------250-------");
        MoveBackward();
    }

    public void ActionSelect(GameObject source)
    {
        GameObject[] array = _children;
        foreach (GameObject gameObject in array)
        {
            // Null slots are unavailable languages that have no button.
            if (gameObject != null)
            {
                LanguageButton component = gameObject.GetComponent<LanguageButton>();
                component.Uncheck();
            }
        }
        LanguageButton component2 = source.GetComponent<LanguageButton>();
        component2.Check();
        Localization.language = component2.GetLanguage();
        UIRoot.Broadcast("OnLocalize");
    }

    public static string ValidateLanguage(string language)
    {
        for (int i = 0; i < _languages.Length; i++)
        {
            if (language == _languages[i] && _availability[i])
            {
                return language;
            }
        }
        // An unknown or unavailable name falls back to _languages[5], "Chinese".
        return _languages[5];
    }
}
