/*
 * Holds string values for one named unit in a dictionary. When the unit is persistent, each value
 * is mirrored into PlayerPrefs under a key built from the unit key and the value ID. Each save
 * also rewrites an index entry listing every ID followed by '%', which the constructor's Load
 * reads back to refill the dictionary. Typed getters parse the stored text and return 0, 0f or
 * false when the ID is missing or unparsable.
 */
using UnityEngine;
using System.Collections.Generic;

public class StorageUnit{

	private string _key;
	private bool _persistent;
	private Dictionary<string, string> _variables;

	public StorageUnit(string pKey, bool pPersistent){

		_key = pKey;
		_persistent = pPersistent;
		_variables = new Dictionary<string, string>();

		//Load values from PlayerPrefs
		Load();
	}

	public string StorageKey{
		get{
			return _key;
		}
	}
	
	public void Set(string pID, System.Object value, bool overwrite){

		// Without overwrite an existing value is kept, yet a persistent unit still writes it to
		// PlayerPrefs again.
		if(!Has(pID) || overwrite){
			// ToString is called on value, so a null value throws here.
			_variables[pID] = value.ToString();
		}

		if(_persistent){
			SaveValue(pID);
		}
	}
	
	public string GetString(string pID){
		if (Has(pID)){
			return _variables[pID];
		}else{
			return string.Empty;
		}
	}
	
	public int GetInt(string pID){
		if(!Has(pID)){ return 0; }

		int result = 0;
		// TryParse sets result to 0 on failure, so stored text like "abc" yields 0.
		int.TryParse(_variables[pID], out result);
		return result;
	}
	
	public float GetFloat(string pID){
		if(!Has(pID)){ return 0f; }

		float result = 0f;
		float.TryParse(_variables[pID], out result);
		return result;
	}
	
	public bool GetBool(string pID){
		if(!Has(pID)){ return false; }

		bool result = false;
		bool.TryParse(_variables[pID], out result);
		return result;
	}

	public bool Has(string pID){
		return _variables.ContainsKey(pID);
	}

	public void Delete(){

		if(_persistent){
			// Only per-ID entries are removed; Load checks each listed ID with HasKey, so removed
			// ones are not reloaded.
			foreach(KeyValuePair<string, string> pair in _variables){
				PlayerPrefs.DeleteKey(GetSaveKey(pair.Key));
			}
		}

		_variables = new Dictionary<string, string>();
	}

	public void Delete(string pID){

		if(!Has(pID)){ return; }

		if(_persistent){ PlayerPrefs.DeleteKey(GetSaveKey(pID)); }
		_variables.Remove(pID);
	}

	//Persistent functionality
	private void SaveValue(string pID){

		if(!_persistent){ return; }

		//Save value to PlayerPrefs
		PlayerPrefs.SetString(GetSaveKey(pID), _variables[pID]);
		
		//Save all keys of this unit as one joined string
		string joinedVariables = string.Empty;
		foreach(KeyValuePair<string, string> pair in _variables){
			// IDs "a" and "b" give "a%b%".
			joinedVariables += pair.Key + "%";
		}
		PlayerPrefs.SetString("_evrira_allkeys_" + _key, joinedVariables);
	}

	private void Load(){

		if(!_persistent){ return; }

		string key = "_evrira_allkeys_" + _key;
		if(!PlayerPrefs.HasKey(key)){ return; }
		
		// Splitting "a%b%" gives "a", "b" and an empty last piece, each checked with HasKey before
		// loading.
		string[] keys = PlayerPrefs.GetString(key).Split('%');
		foreach(string variableKey in keys){
			string saveKey = GetSaveKey(variableKey);
			if(PlayerPrefs.HasKey(saveKey)){
				//Add variable to dictionary for heightened performance
				_variables.Add(variableKey, PlayerPrefs.GetString(saveKey));
			}
		}
	}

	/// <summary>
	/// For key "cfg" and ID "vol" this gives "_evrira_cfg_vol".
	/// </summary>
	private string GetSaveKey(string pID){
		return "_evrira_" + _key + "_" + pID;
	}

	public Dictionary<string, string> GetAll(){
		// Returns the live dictionary, so changes made through it alter this unit without being
		// written to PlayerPrefs.
		return _variables;
	}
}
