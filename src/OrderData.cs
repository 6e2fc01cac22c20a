/*
 * Loads the GameData text resource in Start and parses it into JSON; Awake, which runs earlier,
 * keeps the first instance as the shared singleton.
 */
using UnityEngine;
using LitJson;

public class OrderData : MonoBehaviour {

	public static OrderData instance;
	public JsonData jsonObject;
	public string jsonString;

	void Start(){
		TextAsset jsonAsset = (TextAsset)Resources.Load ("GameData");
		jsonString = jsonAsset.text;
		jsonObject = JsonMapper.ToObject (jsonString);
	}
	void Awake(){
		if (instance == null) {
			instance = this;
		}
	}
}
