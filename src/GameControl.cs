/*
 * Persistent singleton holding score, star and high score. Save writes them as three Int32 values
 * to playerInfo.dat in the persistent data folder, and Load reads them back in the same order,
 * leaving the fields unchanged when no file exists.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class GameControl : MonoBehaviour {
	
	public static GameControl control;
	
	public int score;
	public int star;
	public int highScore;
	
	
	void Awake () {
		if (control == null) {
			
			DontDestroyOnLoad(gameObject);
			control = this;
		} else if(control != this) {
			
			Destroy(gameObject);
		}
	}
	
	public void Save() {
		
		// File.Create overwrites any earlier file.
		FileStream file = File.Create(Application.persistentDataPath +"/playerInfo.dat");
		
		BinaryWriter writer = new BinaryWriter(file);
		
		PlayerData data=new PlayerData();
		
		data.score = this.score;
		data.star = this.star;
		data.highScore = this.highScore;
		
		// Twelve bytes in this fixed order; Load must read them in the same order.
		writer.Write(data.score);
		writer.Write(data.star);
		writer.Write(data.highScore);
		
		writer.Close();
	}
	
	public void Load() {
		
		if (File.Exists(Application.persistentDataPath +"/playerInfo.dat")) {
			
			FileStream file = File.Open(Application.persistentDataPath +"/playerInfo.dat", FileMode.Open);
			
			BinaryReader reader = new BinaryReader(file);
			
			PlayerData data = new PlayerData();
			// A file under 12 bytes makes ReadInt32 throw EndOfStreamException.
			data.score = reader.ReadInt32();
			data.star = reader.ReadInt32();
			data.highScore = reader.ReadInt32();
			
			reader.Close();
			
			score = data.score;
			star = data.star;
			highScore = data.highScore;
		}
	}
}
[System.Serializable]
class PlayerData {
	public int score;
	public int star;
	public int highScore;
}
