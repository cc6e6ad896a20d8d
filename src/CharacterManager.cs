/*
 * A lazily created single instance reads Game/Characters.txt once, on first use of CharacterList,
 * and keeps an empty list if the file is missing. The chosen hero and the new-hero flag live in
 * PlayerPrefs, and each setter saves at once.
 */
using UnityEngine;

public class CharacterManager
{
	private static CharacterManager _instance;
	private Character _characterList;

	public static CharacterManager GetInstance()
	{
		if (_instance == null) {
			_instance = new CharacterManager();
		}
		return _instance;
	}

	public Character CharacterList
	{
		get {
			if (_characterList == null) {
				_characterList = ResourceManager.DeserializeFromTextFile<Character>("Game/Characters.txt");
				if (_characterList == null) {
					Debug.Log("Game/Characters.txt not found");
					_characterList = new Character();
				}
			}
			return _characterList;
		}
	}

	/// <summary>
	/// The chosen hero; until one is chosen, the first hero that is not dev-only.
	/// </summary>
	public string CharacterID
	{
		get {
			string id = PlayerPrefs.GetString("CharacterID", string.Empty);
			// A stored id matching no hero falls back to the first hero not marked DevOnly; when
			// no such hero exists, the stored id is returned anyway and CurCharacterInfo is then
			// null.
			if (GetInfo(id) == null) {
				Character.CharacterInfo[] characters = CharacterList.characters;
				for (int i = 0; i < characters.Length; i++) {
					if (!Character.IsDevOnly(characters[i].type)) {
						return characters[i].ID;
					}
				}
			}
			return id;
		}
		set {
			PlayerPrefs.SetString("CharacterID", value);
			PlayerPrefs.Save();
		}
	}

	public Character.CharacterInfo CurCharacterInfo
	{
		get { return GetInfo(CharacterID); }
	}

	public bool NewCharacterAvailable
	{
		get { return PlayerPrefs.GetInt("NewCharacterAvailable", 0) == 1; }
		set {
			PlayerPrefs.SetInt("NewCharacterAvailable", value ? 1 : 0);
			PlayerPrefs.Save();
		}
	}

	public Character.CharacterInfo GetInfo(string id)
	{
		Character.CharacterInfo[] characters = CharacterList.characters;
		for (int i = 0; i < characters.Length; i++) {
			// On duplicate IDs the first hero in the list wins.
			if (characters[i].ID == id) {
				return characters[i];
			}
		}
		return null;
	}
}
