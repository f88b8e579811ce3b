using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the match from mainMenu's static lobby data. It activates a map, spawns one mech and
/// pilot per lobby entry at random spawn points, then enables the turn timer and camera.
/// </summary>
public class SpawnPlayer : MonoBehaviour
{
	public List<GameObject> Spawnerlist = new List<GameObject>();
	public List<int> MechChoiceL = new List<int>();
	public GameObject Mech1;
	public GameObject Mech2;
	public GameObject Mech3;
	public GameObject Mech4;
	public GameObject Mech5;
	public GameObject Charter;
	private Charter charter;
	public GameObject turntimer;
	public GameObject Camera;
	public mainMenu amtPlayers;
	public int NumberOfPlayers;
	public int numberOfSpawners;
	public int SpawnerIndex;
	public LobyPlayer lobyPLayer;
	public int Index;
	public int Mech;
	public int MapChoice;
	public GameObject Map1;
	public GameObject Map2;
	// Start is called before the first frame update
	void Start()
	{
		// The static list survives the scene load. mainMenu.resetmenuLists empties it when a match
		// ends.
		MechChoiceL = mainMenu.returnPlayers();
		MapChoice = mainMenu.mapChoice;//gets mapChoice
		setMap();//sets the map
		NumberOfPlayers = MechChoiceL.Count;
		SpawnerList();
		numberOfSpawners = Spawnerlist.Count;
		
		// The count runs down only to loop NumberOfPlayers times. Index walks MechChoiceL forward
		// from 0.
		for (int i = NumberOfPlayers; i > 0; i--)
		{
			// The int Range excludes its max, giving 0 to numberOfSpawners - 1. Points can repeat,
			// so players may share one. With no spawners the index is 0 and the list access
			// throws.
			SpawnerIndex = Random.Range(0, numberOfSpawners);
			setMech();
			CreatePlayer(Mech);
			Index++;
		}//end for
		// Enabled only after every player exists, because their Start methods gather players by
		// tag.
		turntimer.SetActive(true); //turns on the turn timer to start the game
		Camera.SetActive(true);//turns on the camera to focus on the first player

	}//end start()

	// Update is called once per frame
	void Update()
	{

	}//end Update()

	public void CreatePlayer(int mechChoice)
	{
		// A mechChoice outside 0 to 4 spawns nothing.
		if (mechChoice == 0)
		{
			GameObject tmech = Instantiate(Mech1, Spawnerlist[SpawnerIndex].transform.position, Quaternion.identity);
			// The pilot starts at the prefab's position, and Charter.Start moves it onto the
			// mech's sit point.
			GameObject tCharter = Instantiate(Charter, Mech1.transform.position, Quaternion.identity);
			charter = tCharter.GetComponent<Charter>();
			charter.SetMech(tmech);
		}//end if
		if (mechChoice == 1)
		{
			GameObject tmech = Instantiate(Mech2, Spawnerlist[SpawnerIndex].transform.position, Quaternion.identity);
			GameObject tCharter = Instantiate(Charter, Mech2.transform.position, Quaternion.identity);
			charter = tCharter.GetComponent<Charter>();
			charter.SetMech(tmech);
		}//end if
		if (mechChoice == 2)
		{
			GameObject tmech = Instantiate(Mech3, Spawnerlist[SpawnerIndex].transform.position, Quaternion.identity);
			GameObject tCharter = Instantiate(Charter, Mech3.transform.position, Quaternion.identity);
			charter = tCharter.GetComponent<Charter>();
			charter.SetMech(tmech);
		}//end if
		if (mechChoice == 3)
		{
			GameObject tmech = Instantiate(Mech4, Spawnerlist[SpawnerIndex].transform.position, Quaternion.identity);
			GameObject tCharter = Instantiate(Charter, Mech4.transform.position, Quaternion.identity);
			charter = tCharter.GetComponent<Charter>();
			charter.SetMech(tmech);
		}//end if
		if (mechChoice == 4)
		{
			GameObject tmech = Instantiate(Mech5, Spawnerlist[SpawnerIndex].transform.position, Quaternion.identity);
			GameObject tCharter = Instantiate(Charter, Mech5.transform.position, Quaternion.identity);
			charter = tCharter.GetComponent<Charter>();
			charter.SetMech(tmech);
		}//end if
	}//End CreatePlayer()

    // creates a list of the spawners sought out byy their tags
	public void SpawnerList()
	{
		foreach (GameObject go in GameObject.FindGameObjectsWithTag("SpawnPoint"))//forreach does it for every instance of using that tag
		{
			Spawnerlist.Add(go);
		}//end foreach
	}//end SpawnerList()

    //sets Mech 
	public void setMech()
	{
		Mech = MechChoiceL[Index];
		Debug.Log(Mech);
	}//end setMech()

    // sets map
	public void setMap()
	{
		// The else pairs only with the second if. Only 2 selects Map2; every other value, 1
		// included, leaves Map1 active.
		if (MapChoice == 1)
		{
			Map1.SetActive(true);
			Map2.SetActive(false);
		}//end if
		if (MapChoice == 2)
		{
			Map1.SetActive(false);
			Map2.SetActive(true);
		}//end if
		 //if map choice is a different number then map one is default
		else
		{
			Map1.SetActive(true);
			Map2.SetActive(false);
		}//end if
	}//end setmap
}
