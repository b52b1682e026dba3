using UnityEngine;

/// <summary>
/// Holds sound prefab references assigned in the inspector.
/// </summary>
public class SoundManager : MonoBehaviour
{
	public GameObject sound_WinnerPrefab;
	public GameObject sound_LosserPrefab;
	public GameObject sound_SelectTruePrefab;
	public GameObject sound_DoneTarget;
	public GameObject sound_Walking;
	public GameObject sound_selectTrue;
	public GameSound sound_SelectTrueScript;
	// Use this for initialization
	void Start ()
	{
	}
	
	public void createSoundSelectTrue() {
	}
	
	// Update is called once per frame
	void Update ()
	{	
	}
}
